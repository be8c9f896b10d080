/*
 * Plain push button that reports its V2 control ID and, outside a designer, loads its theme in
 * default mode during construction.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonColorButtonAllStyleV2 : Button, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonColorButtonAllStyleV2;
        #endregion

        public RibbonColorButtonAllStyleV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
