/*
 * Edits one long-valued property across one or more selected objects through a single text box. On
 * construction the current values are read by reflection; if all objects agree the shared value is
 * shown, otherwise the box starts empty. Pressing Enter, or unloading the box after any text
 * change, parses the text. A valid long is written to every object, then the report is refreshed
 * and a value change is raised. Invalid text is replaced by the stored value and an error is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiLongProperty : StiProperty
    {
        #region Methods
        protected override void SetNewValue(object value)
        {
            var newVal = (long)value;

            // This compares long? with long. For a mixed selection (null) it is false, so entering
            // 5 for objects holding 5 and 7 still writes 5 to both.
            if (this.defaultValue == newVal)
                return;

            this.defaultValue = newVal;

            // After the loop this holds the value read from the last object that exposes the
            // property, or null if none does.
            object oldValue = null;
            foreach (object property in this.Objs)
            {
                PropertyInfo objProp = property.GetType().GetProperty(PropertyName);
                if (objProp != null)
                {
                    oldValue = objProp.GetValue(property);
                    objProp.SetValue(property, this.defaultValue, null);
                }
            }

            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid);

            InvokeValueChanged(oldValue, this.defaultValue);
        }

        /// <summary>
        /// Reduces the values of all objects to one shared value, or to null as soon as any object
        /// differs. At least one object is expected, because the first element is read
        /// unconditionally.
        /// </summary>
        private void CheckValue()
        {
            var propertyCollection = new List<long>();
            foreach (object property in Objs)
            {
                PropertyInfo objProp = property.GetType().GetProperty(PropertyName);
                var value = (long)objProp.GetValue(property, null);
                propertyCollection.Add(value);
            }
            defaultValue = propertyCollection[0];
            if (propertyCollection.Count > 1)
                for (int index = 1; index < propertyCollection.Count; index++)
                {
                    long value = propertyCollection[index];
                    if (!defaultValue.Equals(value))
                    {
                        defaultValue = null;
                        return;
                    }
                }
        }

        private void Initialize()
        {
            CheckValue();

            var textBox = new StiTextBox
            {
                VerticalAlignment = global::System.Windows.VerticalAlignment.Center,
            };
            if (defaultValue.HasValue)
                textBox.Text = defaultValue.ToString();
            else
                textBox.Text = "";
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.KeyDown += this.TextBox_KeyDown;
            textBox.Unloaded += this.TextBox_Unloaded;
            textBox.TextChanged += this.TextBox_TextChanged;

            var grid = CreateGrid();
            grid.Children.Add(textBox);
        }

        private void ApplyValue(StiTextBox textBox)
        {
            isChanged = false;

            long newValue;
            if (long.TryParse(textBox.Text, out newValue))
                SetNewValue(newValue);
            else
            {
                // While this is set, KeyDown ignores keys, so the text being restored here is not
                // committed as a new entry.
                lockObj = true;
                if (defaultValue.HasValue)
                    textBox.Text = defaultValue.ToString();
                else
                    textBox.Text = "";
                lockObj = false;

                PropertyGridV2Helper.ShowError(this.Shell);
            }
        }
        #endregion

        #region Handlers
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e) => isChanged = true;

        /// <summary>
        /// Commits a pending edit when the box is unloaded, so typed text reaches the objects even
        /// if Enter was never pressed.
        /// </summary>
        private void TextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            if (isChanged)
            {
                var textBox = sender as StiTextBox;
                ApplyValue(textBox);
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (lockObj)
                return;

            if (e.Key == Key.Return)
            {
                e.Handled = true;
                var textBox = sender as StiTextBox;
                ApplyValue(textBox);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Holds the value shared by all edited objects, or null when they differ. It is also used
        /// to restore the text after invalid input.
        /// </summary>
        private long? defaultValue;
        private bool lockObj;
        /// <summary>
        /// Set by any text change and cleared by ApplyValue. It decides whether unloading the box
        /// commits the text.
        /// </summary>
        private bool isChanged;
        #endregion

        #region Ctor
        public StiLongProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName)
        {
            Initialize();
        }
        #endregion
    }
}
