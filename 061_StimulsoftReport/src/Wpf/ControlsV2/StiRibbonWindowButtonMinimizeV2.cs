/*
 * Sealed window button on StiRibbonWindowButtonBaseV2 that reports its V2 control ID and loads its
 * default-mode theme when it is not in a designer.
 */
using System.ComponentModel;
using System.Windows;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowButtonMinimizeV2 : StiRibbonWindowButtonBaseV2, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiRibbonWindowButtonMinimizeV2;
        #endregion

        public StiRibbonWindowButtonMinimizeV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
