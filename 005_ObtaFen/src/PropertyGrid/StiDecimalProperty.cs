/*
 * Edits a decimal property shared by one or more objects through a single text box in a property
 * grid row. On construction, CheckValue reads the property from every object and keeps the common
 * value, or null when the values differ, and that value fills the box. Enter, losing focus and
 * unloading each parse the text and pass a decimal to SetNewValue. SetNewValue writes it to every
 * object that has the property, refreshes the report and raises the value-changed event. The
 * lockObj and isChanged flags stop text written back by the code from counting as a user edit.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiDecimalProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Returns early when the parsed value equals the cached one. So a second commit of
        /// unchanged text writes nothing, for example Enter followed by LostFocus, since Enter does
        /// not clear isChanged. When the objects held different values the cache is null, the
        /// comparison is false and the value is written.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            decimal val = (decimal)value;
            if (defaultValue == val) return;
            defaultValue = val;

            // oldVal ends up holding the value read from the last object that has the property,
            // and that one value is what InvokeValueChanged reports.
            object oldVal = null;
            foreach (object obj in Objs)
            {
                var pi = obj.GetType().GetProperty(PropertyName);
                if (pi != null)
                {
                    oldVal = pi.GetValue(obj);
                    pi.SetValue(obj, value, null);
                }
            }

            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid);
            InvokeValueChanged(oldVal, defaultValue);
        }

        /// <summary>
        /// Needs at least one object in Objs and the property on each of them, because it indexes
        /// vals[0] and calls GetValue without a null check. For values 2, 2, 3 the loop stops at 3
        /// and the cache becomes null, which leaves the box empty.
        /// </summary>
        private void CheckValue()
        {
            var vals = new System.Collections.Generic.List<decimal>();
            foreach (object obj in Objs)
            {
                var pi = obj.GetType().GetProperty(PropertyName);
                var val = (decimal)pi.GetValue(obj, null);
                vals.Add(val);
            }
            defaultValue = vals[0];
            if (vals.Count > 1)
                for (int index = 1; index < vals.Count; index++)
                {
                    var val = vals[index];
                    if (!defaultValue.Equals(val))
                    {
                        defaultValue = null;
                        break;
                    }
                }
        }

        private void Initialize()
        {
            CheckValue();

            textBox = new StiTextBox();

            if (defaultValue != null)
                textBox.Text = defaultValue.ToString();

            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.KeyDown += TextBox_KeyDown;
            textBox.TextChanged += TextBox_TextChanged;
            textBox.LostFocus += TextBox_LostFocus;
            textBox.Unloaded += TextBox_Unloaded;

            var grid = CreateGrid(null, 32);
            grid.Children.Add(textBox);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (decimal.TryParse(textBox.Text, out decimal val))
                    SetNewValue(val);
                else
                {
                    // Invalid text is replaced by the last known value, or cleared when the values
                    // differ. lockObj is set around the assignment so TextChanged does not mark
                    // the restored text as a user edit.
                    lockObj = true;
                    if (defaultValue != null)
                        textBox.Text = defaultValue.ToString();
                    else
                        textBox.Text = string.Empty;

                    lockObj = false;
                    PropertyGridV2Helper.ShowError(Shell);
                }
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lockObj) return;
            isChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (isChanged)
            {
                if (decimal.TryParse(textBox.Text, out decimal val))
                    SetNewValue(val);

                isChanged = false;
            }
        }

        private void TextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            if (isChanged)
            {
                if (decimal.TryParse(textBox.Text, out decimal val))
                    SetNewValue(val);

                isChanged = false;
            }
        }
        #endregion

        #region Fields
        private StiTextBox textBox;
        private decimal? defaultValue;
        private bool lockObj = false;
        private bool isChanged;
        #endregion

        #region Ctor.
        public StiDecimalProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName) : base(propertyGrid, objs, propertyName)
        {
            Initialize();
        }
        #endregion
    }
}
