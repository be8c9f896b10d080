/*
 * Edits a double property of one or more objects through a text box in a property grid row, and
 * can refuse negative numbers. CheckValue computes the shared value or null, Initialize shows it,
 * and Enter, focus loss and unload parse the text. Accepted values go to SetNewValue, which writes
 * all objects and refreshes the report with the selection-update flag given to the constructor.
 * Only Enter reports rejected input: it restores the previous text and shows an error. Focus loss
 * and unload drop rejected text without restoring it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiDoubleProperty : StiProperty
    {
        #region Methods
        protected override void SetNewValue(object value)
        {
            double val = (double)value;
            // Compares against the cached nullable value. Null, which means the values were mixed,
            // never matches, so entering any number then writes all objects.
            if (defaultValue == val) return;
            defaultValue = val;

            object oldVal = null;
            foreach (object obj in Objs)
            {
                var pi = obj.GetType().GetProperty(PropertyName);
                if (pi != null)
                {
                    oldVal = pi.GetValue(obj);
                    pi.SetValue(obj, defaultValue, null);
                }
            }

            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid, updateSelection);
            InvokeValueChanged(oldVal, defaultValue);
        }

        /// <summary>
        /// NaN is recorded as 0, so it is displayed as 0 and an object holding NaN counts as equal
        /// to one holding 0. Returns null as soon as one value differs from the first, and needs
        /// Objs to be non-empty.
        /// </summary>
        private double? CheckValue()
        {
            var vals = new System.Collections.Generic.List<double>();
            foreach (object obj in Objs)
            {
                var pi = obj.GetType().GetProperty(PropertyName);
                var val = (double)pi.GetValue(obj, null);
                if (double.IsNaN(val))
                    vals.Add(0);
                else
                    vals.Add(val);
            }
            var defValue = vals[0];
            if (vals.Count > 1)
                for (int index = 1; index < vals.Count; index++)
                {
                    var val = vals[index];
                    if (!defValue.Equals(val))
                        return null;
                }

            return defValue;
        }

        private void Initialize()
        {
            var grid = CreateGrid(null, 32);

            defaultValue = CheckValue();

            textBox = new StiTextBox { VerticalAlignment = VerticalAlignment.Center };

            if (defaultValue != null)
                textBox.Text = defaultValue.ToString();

            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.TextChanged += TextBox_TextChanged;
            textBox.LostFocus += TextBox_LostFocus;
            textBox.KeyDown += TextBox_KeyDown;
            textBox.Unloaded += TextBox_Unloaded;

            grid.Children.Add(textBox);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                // Cleared before committing so the LostFocus that usually follows Enter does not
                // parse and apply the same text a second time.
                isChanged = false;

                bool changed = false;
                if (double.TryParse(textBox.Text, out double val))
                {
                    // With canBeNegative false, -1.5 parses but is rejected: changed is set, the
                    // box reverts and an error is shown, while 0 is accepted.
                    if (canBeNegative)
                        SetNewValue(val);
                    else if (val >= 0)
                        SetNewValue(val);
                    else
                        changed = true;
                }
                else
                    changed = true;

                if (changed)
                {
                    // lockObj stops the reverted text from setting isChanged through TextChanged.
                    lockObj = true;
                    if (defaultValue == null)
                        textBox.Text = "";
                    else
                        textBox.Text = defaultValue.ToString();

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
                if (double.TryParse(textBox.Text, out double val))
                {
                    if (canBeNegative)
                        SetNewValue(val);
                    else if (val >= 0)
                        SetNewValue(val);
                }

                // Reset even when the text was rejected, so the rejected text stays in the box and
                // is not applied again until it is edited.
                isChanged = false;
            }
        }

        private void TextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            if (isChanged)
            {
                if (double.TryParse(textBox.Text, out double val))
                {
                    if (canBeNegative)
                        SetNewValue(val);
                    else if (val >= 0)
                        SetNewValue(val);
                }

                isChanged = false;
            }
        }
        #endregion

        #region Fields
        private StiTextBox textBox;
        private double? defaultValue;
        private bool lockObj = false;
        private bool canBeNegative;
        private bool updateSelection;
        private bool isChanged;
        #endregion

        #region Ctor
        public StiDoubleProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid,
            object[] objs,
            string propertyName,
            bool updatePage,
            bool updateOnlyComponents,
            bool updatePropertyGrid,
            bool canBeNegative,
            bool updateSelection,
            bool startEvent) : 
            base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.canBeNegative = canBeNegative;
            this.updateSelection = updateSelection;
            Initialize();
        }
        #endregion
    }
}
