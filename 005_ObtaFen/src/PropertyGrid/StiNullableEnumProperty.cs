/*
 * Edits a nullable enum property on one or more objects with a combo box. For a single object the
 * list starts with just the current value, or the text "null". With several objects it starts
 * empty. The full list is filled once, on the first drop-down, by StiEnumHelper while Lock is set.
 * Picking an item writes its Tag to every object; the last item writes null.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

using System.Reflection;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Base;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiNullableEnumProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Set while the drop-down is being filled so that selection changes raised by filling are
        /// ignored rather than written to the objects.
        /// </summary>
        private bool Lock;
        #endregion

        #region Methods
        /// <summary>
        /// Objects lacking the property are skipped. The old value reported is that of the last
        /// object that had it.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (object obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(PropertyName);
                if (prop != null)
                {
                    oldValue = prop.GetValue(obj);
                    prop.SetValue(obj, value, null);
                }
            }

            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid, false, false);
            InvokeValueChanged(oldValue, value);
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32);

            var comboBox = new StiComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);

            // SelectedIndex is set before SelectionChanged is subscribed, so this initial
            // selection writes nothing.
            if (this.Objs.Length == 1)
            {
                var prop = this.Objs[0].GetType().GetProperty(PropertyName);
                var enumValue = prop.GetValue(this.Objs[0], null);
                if (enumValue != null)
                    comboBox.Items.Add(enumValue);
                else
                    comboBox.Items.Add("null");

                comboBox.SelectedIndex = 0;
            }

            comboBox.DropDownOpened += OnDropDownOpened;
            comboBox.SelectionChanged += OnSelectionChanged;

            grid.Children.Add(comboBox);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lock)
                return;

            var comboBox = (StiComboBox)sender;

            object newValue = null;
            // Every item but the last carries its enum value in Tag; the last one maps to null.
            if (comboBox.SelectedIndex != comboBox.Items.Count - 1)
                newValue = ((StiComboBoxItem)comboBox.SelectedItem).Tag;

            SetNewValue(newValue);
        }

        private void OnDropDownOpened(object sender, EventArgs e)
        {
            var comboBox = (StiComboBox)sender;
            // Unsubscribed at once so the list is built only on the first opening.
            comboBox.DropDownOpened -= OnDropDownOpened;

            var pi = this.Objs[0].GetType().GetProperty(PropertyName);
            var value = pi.GetValue(this.Objs[0], null);
            var underlyingType = Nullable.GetUnderlyingType(pi.PropertyType);

            // The first object's value marks the current entry only when a single object is
            // edited; with several, -1 is passed instead.
            if (this.Objs.Length > 1)
                value = -1;

            this.Lock = true;
            StiEnumHelper.FillNullableValues(comboBox, underlyingType, value, StiEnumHelper.GetPropertyGridComboBoxItem);
            this.Lock = false;
        }
        #endregion

        public StiNullableEnumProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName)
        {
            // Unlike the size editor, the combo box is built right away in the constructor.
            Initialize();
        }
    }
}
