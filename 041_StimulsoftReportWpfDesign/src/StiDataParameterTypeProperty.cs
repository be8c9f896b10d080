/*
 * Shows and edits the type of a data parameter as an enum member name. The constructor asks the
 * parameter's SQL data source for its parameter-type enum and fills a combo box with every member
 * of that enum. It preselects the member whose integer matches Value, and a new selection writes
 * the chosen member back into Value as an int. UpdateText then turns the stored integer into the
 * member's name for display.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using System;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiDataParameterTypeProperty : StiProperty
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(StiDataParameterTypeProperty),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public PropertyGridComboBoxV1 ComboBox
        {
            get;
            set;
        }

        /// <summary>
        /// Value holds a plain int, so Enum.ToObject maps it back to a named member. An int with no
        /// named member prints as its digits.
        /// </summary>
        void UpdateText()
        {
            var dataSourceBasics = ((StiDataParameter)values[0]).DataSource as StiSqlSource;
            if (dataSourceBasics == null)
            {
                Text = Value.ToString();
            }
            else
            {
                Type enumValues = dataSourceBasics.GetParameterTypesEnum();
                Text = Enum.ToObject(enumValues, (int)Value).ToString();
            }
        }

        public StiDataParameterTypeProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            var dataSourceBasics = ((StiDataParameter)this.values[0]).DataSource as StiSqlSource;
            // Without an SQL source there is no enum to list, so ComboBox stays null and Text
            // keeps its empty default.
            if (dataSourceBasics == null) return;

            var enumValues = dataSourceBasics.GetParameterTypesEnum();
            var typeValues = Enum.GetValues(enumValues);

            object[] items = new object[typeValues.Length];
            typeValues.CopyTo(items, 0);

            // Finds the position of Value among the enum members. For members 0, 4 and 8 with
            // Value 8, the loop stops with index 2. If nothing matches, index stays -1 and the
            // combo box shows no selection.
            int selectedIndex = 0;
            int index = -1;
            foreach (object parameterType in items)
            {
                if ((int)parameterType == (int)Value)
                {
                    index = selectedIndex;
                    break;
                }

                selectedIndex++;
            }

            #region Create ComboBox
            var comboBox = new PropertyGridComboBoxV1();
            comboBox.ItemsSource = items;
            comboBox.SelectedIndex = index;
            comboBox.Margin = new Thickness(1);
            comboBox.HorizontalAlignment = HorizontalAlignment.Stretch;
            comboBox.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            // The SelectionChanged handler reaches the owning property through Tag.
            comboBox.Tag = this;
            
            this.ComboBox = comboBox;
            this.ComboBox.SelectionChanged += (sender, e) =>
            {
                var combo = sender as ComboBox;
                var prop = combo.Tag as StiDataParameterTypeProperty;
                // Stores the member unboxed to int, which matches the int that UpdateText and the
                // index search expect.
                prop.Value = (int)combo.SelectedItem;
            };
            #endregion

            UpdateText();
        }
    }
}
