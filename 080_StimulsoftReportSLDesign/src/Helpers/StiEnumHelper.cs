using System;
using System.Reflection;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SLDesign.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.Helpers
{
    /// <summary>
    /// Fills the drop-down lists of the property grid with the values of an enum, each shown by its localized
    /// name (the enum's name and value as the key, the value itself when no language holds it); the item's Tag
    /// holds the value.
    /// </summary>
    public static class StiEnumHelper
    {
        private static string GetLocalizedValue(Type type, object value)
        {
            return StiLocalization.GetEnumValue(type.Name + value) ?? value.ToString();
        }

        /// <summary>
        /// Lists every value of the enum type and selects the one equal to selectedValue; a value that is no
        /// named member of the enum (flags) is added at the end and selected.
        /// </summary>
        public static void FillValues(ComboBox comboBox, Type type, object selectedValue, DelegateGetComboBoxItem method)
        {
            comboBox.Items.Clear();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                object value = field.GetValue(null);
                ComboBoxItem item = method();
                item.Content = GetLocalizedValue(type, value);
                item.Tag = value;
                comboBox.Items.Add(item);
                if (selectedValue != null && value.Equals(selectedValue))
                    comboBox.SelectedIndex = comboBox.Items.Count - 1;
            }

            if (comboBox.SelectedIndex == -1 && selectedValue != null)
            {
                ComboBoxItem item = method();
                item.Content = selectedValue.ToString();
                item.Tag = selectedValue;
                comboBox.Items.Add(item);
                comboBox.SelectedIndex = comboBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// As FillValues, with a last "none" item that stands for null and is selected when the value is null.
        /// </summary>
        public static void FillNullableValues(ComboBox comboBox, Type type, object selectedValue, DelegateGetComboBoxItem method)
        {
            FillValues(comboBox, type, selectedValue, method);

            ComboBoxItem none = method();
            none.Content = StiLocalization.Get("ChartRibbon", "AxesTicksNone");
            comboBox.Items.Add(none);
            if (selectedValue == null)
                comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// Shows the current value alone (a read-only row).
        /// </summary>
        public static void FillOnlyCurrentValue(ComboBox comboBox, object value, DelegateGetComboBoxItem method)
        {
            ComboBoxItem item = method();
            item.Content = GetLocalizedValue(value.GetType(), value);
            item.Tag = value;
            comboBox.Items.Add(item);
            comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        public static ComboBoxItem GetPropertyGridComboBoxItem()
        {
            return new PropertyGridComboBoxItem();
        }
    }
}
