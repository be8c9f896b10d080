/*
 * Dark-styled maximize caption button that loads its theme in Win11 mode outside design mode and
 * reports its control ID. Unlike the close buttons, it keeps the base corner radius of 0.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowButtonMaximizeDarkV2 : StiRibbonWindowButtonBaseV2, IStiWpfV2Control
    {
        #region Constructor
        public StiRibbonWindowButtonMaximizeDarkV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
        #endregion

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonWindowButtonMaximizeDarkV2;
        }

        public StiWpfV2ThemeMode ThemeMode
        {
            get { return StiWpfV2ThemeMode.Win11; }
        }
    }
}
