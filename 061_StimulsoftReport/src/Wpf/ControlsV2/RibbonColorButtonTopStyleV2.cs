/*
 * Push button that identifies itself by its V2 control ID and loads its theme in default mode when
 * not running inside a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonColorButtonTopStyleV2 : Button, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonColorButtonTopStyleV2;
        #endregion

        public RibbonColorButtonTopStyleV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
