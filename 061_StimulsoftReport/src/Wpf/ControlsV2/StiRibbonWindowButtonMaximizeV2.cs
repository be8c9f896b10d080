/*
 * Maximize caption button that loads its theme in Win11 mode outside design mode and reports its
 * control ID. It keeps the base corner radius of 0, unlike the close buttons.
 */
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowButtonMaximizeV2 : StiRibbonWindowButtonBaseV2, IStiWpfV2Control
    {
        #region Constructor
        public StiRibbonWindowButtonMaximizeV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, this.ThemeMode);
        }
        #endregion

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiRibbonWindowButtonMaximizeV2;
        }

        public StiWpfV2ThemeMode ThemeMode
        {
            get { return StiWpfV2ThemeMode.Win11; }
        }
    }
}
