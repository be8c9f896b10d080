/*
 * A dark caption close button that, unlike its siblings, starts with a rounded top-right corner.
 * RibbonWindowContent can later change that radius to match the window state.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonAppCloseDarkButton : StiRibbonAppButtonBase
    {
        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppCloseDarkButton;
        }
        #endregion

        #region Constructors
        public StiRibbonAppCloseDarkButton() : base()
        {
            // Local value, so it outranks theme styles: top-right 9, the other corners 0.
            SetValue(CornerRadiusProperty, new CornerRadius(0, 9, 0, 0));
        }
        #endregion
    }
}
