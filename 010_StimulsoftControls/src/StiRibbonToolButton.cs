/*
 * Paints a ribbon button whose border appears only while it is pushed, using the theme's button
 * border color. In design mode with DrawBorder off, it hands border painting entirely to the base
 * class.
 */
using Stimulsoft.Base.Drawing;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Кнопка для использования на ленте
    /// </summary>
    public class StiRibbonToolButton : StiToolButton
    {
        #region Methods
        protected override void PaintBorder(Graphics g)
        {
            Rectangle rect = GetContentRect();

            // This designer case bypasses the pushed-only rule below and keeps the base border
            // painting.
            if (base.DesignMode && !this.DrawBorder)
            {
                base.PaintBorder(g);
                return;
            }

            // Outside the designer case, an unpushed button draws no border at all.
            if (Pushed)
            {
                Color color = GetBorderColor();
                StiButtonHelper.DrawButtonBorder(g, rect, color, Pushed);
            }
        }
        #endregion

        protected override Color GetBorderColor()
        {
            return Base.Drawing.StiUX.GetButtonBorder(ControlTheme);
        }
    }
}
