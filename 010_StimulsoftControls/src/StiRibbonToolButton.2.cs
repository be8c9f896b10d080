/*
 * Draws a ribbon tool button's border only while the button is pushed, in the theme's button
 * border color. In design mode with DrawBorder off, it uses the base border instead.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    public class StiRibbonToolButton : StiToolButton
    {
    	#region PaintButton
        protected override void PaintBorder(Graphics g)
        {
            var rect = this.GetContentRect();

            if (this.DesignMode && !this.DrawBorder)
            {
                base.PaintBorder(g);
                return;
            }

            // When the button is not pushed, nothing is drawn here, so the button has no border.
            if (this.Pushed)
            {
                var color = this.GetBorderColor();
                StiButtonHelper.DrawButtonBorder(g, rect, color, this.Pushed, false, false, System.Drawing.Drawing2D.DashStyle.Solid, null);
            }
        }

        protected override Color GetBorderColor()
        {
            return StiUX.GetButtonBorder(this.ControlTheme);
        }
        #endregion
    }
}
