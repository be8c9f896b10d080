/*
 * Toggle button that returns its V2 control ID and, outside a designer, loads its own theme in the
 * default mode during construction.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;



namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonApplicationButton2010 : ToggleButton, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.RibbonApplicationButton2010;
        #endregion

        public RibbonApplicationButton2010()
        {
            // In a designer no theme is applied, so the design surface shows the stock toggle
            // button.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
    }
}
