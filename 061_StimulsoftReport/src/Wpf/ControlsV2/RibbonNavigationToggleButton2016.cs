/*
 * Derives a themed RadioButton whose constructor applies the default V2 theme when not in design
 * mode. GetV2ID returns a constant identifying this control kind.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonNavigationToggleButton2016 : RadioButton, IStiWpfV2Control
    {
        #region Methods
        public RibbonNavigationToggleButton2016()
        {
            // In the designer, construction stops here and the theme is never applied.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonNavigationToggleButton2016;
        }
        #endregion
    }
}
