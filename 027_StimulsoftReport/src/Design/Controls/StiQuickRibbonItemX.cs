/*
 * A ribbon button that takes its background color from the theme and the mouse state, and skips
 * clearing its background surface before it paints.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using System.Drawing;
using System.ComponentModel;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiQuickRibbonItemX : StiButtonItemX
    {
        #region Methods.Override
        protected override void ClearBackgroundSurface(ItemPaintArgs e)
        {
        }

        protected override Color GetBackgroundColor()
        {
            if (!Enabled)
            {
                // A disabled item gets the same color as the idle state: the accent color in the
                // light theme and the ribbon control color in the dark one.
                if (!StiUX.IsDark)
                    return StiUX.Accent;

                return StiUX.RibbonControl;
            }
            // The pressed state is checked before hover, so a pressed item under the mouse shows
            // the selected color.
            if (IsMouseDown)
            {
                return StiUX.RibbonStartMenuSelected;
            }
            if (IsMouseOver)
            {
                return StiUX.RibbonStartMenuMouseOver;
            }

            if (!StiUX.IsDark)
                return StiUX.Accent;

            return StiUX.RibbonControl;
        }
        #endregion

        #region Consrtuctors
        public StiQuickRibbonItemX()
        {
        }

        public StiQuickRibbonItemX(string text) : base(text)
        {
        }
        #endregion Consrtuctors
    }
}
