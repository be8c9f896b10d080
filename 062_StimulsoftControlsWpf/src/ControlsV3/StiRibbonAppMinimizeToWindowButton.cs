/*
 * A caption restore button that inherits theme loading and CornerRadius from
 * StiRibbonAppButtonBase and only reports its own V3 ID.
 */
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonAppMinimizeToWindowButton : StiRibbonAppButtonBase
    {
        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiRibbonAppMinimizeToWindowButton;
        }
        #endregion
    }
}
