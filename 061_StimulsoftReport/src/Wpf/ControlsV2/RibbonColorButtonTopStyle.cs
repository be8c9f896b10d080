/*
 * Repeat button that fires Click again and again while pressed. It reports its V2 control ID and
 * loads its default-mode theme unless created in a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonColorButtonTopStyle : RepeatButton, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonColorButtonTopStyle;
        #endregion

        public RibbonColorButtonTopStyle()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
