using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The properties panel's list of the report and its components ("Name : Type") over the grid: a combo box
    /// of the grid's look whose items take the grid's item containers.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PropertyGridComponentsComboBoxV2 : StiComboBox
    {
        public override StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Win11;

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new PropertyGridV2ComboBoxItem();
        }
    }
}
