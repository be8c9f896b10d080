/*
 * Shows an editable combo box for the "Values" property of the selected objects, offering four
 * preset pairs and also accepting typed text. The combo is built in the constructor and starts
 * with the value the objects share. A pick from the list or Enter in the text box passes the text
 * to SetNewValue, which writes it to each object by reflection and then refreshes the report and
 * raises the change notice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using ObtaFen.Editors;
using Stimulsoft.Base.Drawing.Design;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiCheckBoxValuesProperty : StiProperty
    {
        /// <summary>
        /// Objects whose type has no property of this name are skipped. With several objects,
        /// oldValue is the previous value of the last one written, and that is what
        /// InvokeValueChanged receives.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (object obj in Objs)
            {
                PropertyInfo info = obj.GetType().GetProperty(this.PropertyName);
                if (info != null)
                {
                    oldValue = info.GetValue(obj);
                    info.SetValue(obj, value, null);
                }
            }

            // The report refresh runs once, after every object has been written, not once per
            // object.
            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false, false);
            InvokeValueChanged(oldValue, value);
        }

        /// <summary>
        /// Returns the shared value, or null when any two objects differ: for "yes/no" and "on/off"
        /// the loop exits at index 1 with null, so the combo shows neither.
        /// </summary>
        private string CheckValue()
        {
            List<string> values = new List<string>();

            foreach (object obj in Objs)
            {
                PropertyInfo info = obj.GetType().GetProperty(this.PropertyName);
                string value1 = (string)info.GetValue(obj, null);
                values.Add(value1);
            }

            var value = values[0];
            if (values.Count > 1)
            {
                for (int index = 1; index < values.Count; index++)
                {
                    var value2 = values[index];
                    if (!value.Equals(value2))
                    {
                        return null;
                    }
                }
            }

            return value;
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32);

            var combo = new StiComboBox
            {
                IsEditable = true
            };
            // Column 1 is the value column of the grid from CreateGrid.
            combo.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);

            var item = new StiComboBoxItem
            {
                Content = "true/false"
            };
            combo.Items.Add(item);

            item = new StiComboBoxItem
            {
                Content = "yes/no"
            };
            combo.Items.Add(item);

            item = new StiComboBoxItem
            {
                Content = "on/off"
            };
            combo.Items.Add(item);

            item = new StiComboBoxItem
            {
                Content = "1/0"
            };
            combo.Items.Add(item);

            // The combo starts with the shared text, or null when the selection is mixed.
            combo.Text = CheckValue();
            combo.SelectionChanged += new SelectionChangedEventHandler(OnComboBoxSelectionChanged);
            combo.PreviewKeyDown += new KeyEventHandler(OnComboBoxPreviewKeyDown);
            grid.Children.Add(combo);
        }

        private void OnComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = (StiComboBox)sender;
            // A null SelectedItem, as when the selection is cleared, writes nothing.
            if (combo.SelectedItem == null) return;
            SetNewValue(((StiComboBoxItem)combo.SelectedItem).Content.ToString());
        }

        private void OnComboBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Marking Enter as handled keeps the combo from processing it further after the
                // typed text has been committed.
                e.Handled = true;
                var combo = (StiComboBox)sender;
                SetNewValue(combo.Text);
            }
        }

        /// <summary>
        /// The property name is fixed to "Values", and the combo is built right away, not on
        /// Loaded.
        /// </summary>
        public StiCheckBoxValuesProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Values")
        {
            Initialize();
        }
    }
}
