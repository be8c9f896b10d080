/*
 * A ComboBox for the property grid that reports its own control identifier and loads the default
 * control theme when it runs outside a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class PropertyGridComboBoxV1 : ComboBox, IStiWpfV2Control
    {
        #region Constructor
        public PropertyGridComboBoxV1()
        {
            // In design mode the constructor returns before loading the theme, so the designer
            // shows the plain ComboBox look.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion

        #region IStiWpfV2Control.override
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.PropertyGridComboBoxV1;
        }
        #endregion
    }
}
