/*
 * Toggle button that reports its V2 control ID and loads its default-mode theme when it is not
 * created inside a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonBigToggleButton : ToggleButton, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonBigToggleButton;
        #endregion

        public RibbonBigToggleButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
