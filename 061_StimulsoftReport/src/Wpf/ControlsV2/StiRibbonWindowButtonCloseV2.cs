/*
 * Close caption button. Outside design mode it loads its theme in Default mode and, on Windows 11,
 * rounds only its top-right corner.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowButtonCloseV2 : StiRibbonWindowButtonBaseV2, IStiWpfV2Control
    {
        #region Constructor
        public StiRibbonWindowButtonCloseV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            // A top-right radius of 9 matches the border's 9-pixel rounding; the border later
            // changes it with the window state.
            if (StiOSVersion.IsWindows11())
                this.SetValue(CornerRadiusProperty, new CornerRadius(0, 9, 0, 0));
        }
        #endregion
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonWindowButtonCloseV2;
        }
    }
}
