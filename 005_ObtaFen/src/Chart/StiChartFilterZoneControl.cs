using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;

namespace ObtaFen.Chart
{
    /// <summary>
    /// One filter row of the chart series' filters list: the item, data type and condition lists and the value
    /// (text or date), shown in the list item that the list holds (its Tag is this row).
    /// </summary>
    public class StiChartFilterZoneControl
    {
        internal readonly StiComboBox comboBoxItem = new StiComboBox();
        internal readonly StiComboBox comboBoxDataType = new StiComboBox();
        internal readonly StiComboBox comboBoxCondition = new StiComboBox();
        internal readonly StiTextBox textBoxValue = new StiTextBox();
        internal readonly StiDatePicker datePickerValue = new StiDatePicker();
        internal readonly StiListBoxItemWithDelete listBoxItem = new StiListBoxItemWithDelete();

        public StiChartFilterZoneControl(StiDesignerControl designerControl, StiReport report)
        {
            var panel = new StackPanel();
            foreach (Control control in new Control[] { comboBoxItem, comboBoxDataType, comboBoxCondition, textBoxValue, datePickerValue })
                panel.Children.Add(control);

            listBoxItem.Content = panel;
            listBoxItem.Tag = this;
        }
    }
}
