/*
 * Sealed window button built on StiRibbonWindowButtonBaseV2 that reports its own V2 control ID
 * and, outside a designer, loads its theme in the default mode.
 */
using System.ComponentModel;
using System.Windows;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiRibbonWindowButtonMinimizeDarkV2 : StiRibbonWindowButtonBaseV2, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiRibbonWindowButtonMinimizeDarkV2;
        #endregion

        public StiRibbonWindowButtonMinimizeDarkV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
