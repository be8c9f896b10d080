/*
 * Edits a nullable float property on one or more selected objects through a single text box. The
 * constructor runs Initialize at once, which reads the shared value through CheckValue and shows
 * it in the box. Pressing Return parses the text and passes it to SetNewValue, which writes it to
 * every object by reflection, refreshes the report and raises the value-changed event.
 * defaultValue holds the last value shown or written, and a rejected entry falls back to it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiNullableFloatProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Null means the property is unset; NaN is what CheckValue returns when the selected
        /// objects hold different values.
        /// </summary>
        private float? defaultValue;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            var newValue = (float?)value;
            // Stops a repeated Return with the same value from rewriting the objects and raising a
            // second change event.
            if (Equals(defaultValue, newValue)) return;
            defaultValue = newValue;

            // Ends up holding the old value of the last object that has the property, and that
            // value is passed to the change event.
            object oldValue = null;

            foreach (object obj in Objs)
            {
                PropertyInfo pi = obj.GetType().GetProperty(PropertyName);
                if (pi != null)
                {
                    oldValue = pi.GetValue(obj);
                    pi.SetValue(obj, defaultValue, null);
                }
            }
            UpdateReport(UpdatePage, false, false, false, false);

            InvokeValueChanged(oldValue, defaultValue);
        }

        private float? CheckValue()
        {
            PropertyInfo pi = Objs[0].GetType().GetProperty(PropertyName);
            var newValue = (float?)pi.GetValue(Objs[0], null);

            if (Objs.Length > 1)
            {
                // The pre-increment starts the comparison at index 1, checking each later object
                // against the value read from index 0.
                for (int i = 0; ++i < Objs.Length;)
                {
                    PropertyInfo pi2 = Objs[i].GetType().GetProperty(PropertyName);
                    if (pi2 != null)
                    {
                        var objValue = (float?)pi2.GetValue(Objs[i], null);
                        if (objValue != newValue)
                        {
                            // For example, values 2 and 3 across two objects give NaN, which
                            // Initialize then shows through float.ToString.
                            newValue = float.NaN;
                            break;
                        }
                    }
                }
            }

            return newValue;
        }

        private void Initialize()
        {
            defaultValue = CheckValue();

            var textBox = new StiTextBox
            {
                Text = defaultValue == null ? string.Empty : defaultValue.Value.ToString()
            };
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.KeyDown += OnTextBoxKeyDown;

            var grid = this.CreateGrid(null, 32);
            grid.Children.Add(textBox);
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                StiTextBox textBox = (StiTextBox) sender;

                // An empty box clears the property to null instead of counting as bad input.
                if (textBox.Text.Length == 0)
                {
                    this.SetNewValue(null);
                }
                else
                {
                    float numValue;
                    if (float.TryParse(textBox.Text, out numValue))
                    {
                        this.SetNewValue(numValue);
                    }
                    else
                    {
                        // Nullable ToString gives an empty string when defaultValue is null, so a
                        // rejected entry on an unset property restores an empty box.
                        textBox.Text = defaultValue.ToString();
                        PropertyGridV2Helper.ShowError(Shell);
                    }
                }
            }
        }
        #endregion
        #region Properties
        #endregion
        public StiNullableFloatProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName) : base(propertyGrid, objs, propertyName)
        {
            this.Initialize();
        }
    }
}
