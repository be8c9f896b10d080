/*
 * ToolBar used as a dark status bar. It reports its V2 control ID and, outside design mode, calls
 * StiWpfV2ThemeHelper.LoadControlTheme with the Default mode when constructed.
 */
#region Usings
using System.ComponentModel;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonDarkStatusBar : ToolBar, IStiWpfV2Control
    {
        #region Methods
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonDarkStatusBar;
        }
        #endregion

        #region Constructors
        public RibbonDarkStatusBar()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
