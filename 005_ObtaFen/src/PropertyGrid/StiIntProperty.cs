/*
 * Edits an integer property of the selected objects through a text box that accepts only zero or
 * positive whole numbers. The box is built on Loaded and is prefilled when every object holds the
 * same value. Enter and every focus loss parse the text and pass valid values to SetNewValue.
 * SetNewValue writes the value to all objects and refreshes the report, unless it equals the last
 * committed one. Invalid text is reverted, with an error shown only on Enter. On Unloaded the
 * handlers are detached and a final focus-loss pass flushes pending text.
 */
namespace ObtaFen.PropertyGrid
{
    using Stimulsoft.Base;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Report.PropertyGrid;

    [DesignTimeVisible(false)]
    public sealed class StiIntProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Common initial value or last committed value. It is null when the selection differs and
        /// nothing has been committed, which keeps the box empty.
        /// </summary>
        private int? defaultValue;
        private StiTextBox textBox;
        #endregion

        #region Methods override
        /// <summary>
        /// The nullable comparison is false when defaultValue is null, so the first commit on a
        /// mixed selection always writes. Committing 5 twice writes only once.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var v = (int) value;
            if (this.defaultValue == v)
                return;

            this.defaultValue = v;
            object oldValue = null;
            foreach (var obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(this.PropertyName);
                if (prop != null)
                {
                    oldValue = prop.GetValue(obj);
                    prop.SetValue(obj, this.defaultValue, null);
                }
            }

            this.UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid);
            this.InvokeValueChanged(oldValue, this.defaultValue);
        }

        /// <summary>
        /// Unboxes each value as int and returns null on the first mismatch. For example, 3, 3, 3
        /// gives 3, and 3, 4 gives null. Needs at least one object.
        /// </summary>
        private int? CheckValue()
        {
            var values = new List<int>();
            foreach (var obj in this.Objs)
            {
                var p = obj.GetType().GetProperty(this.PropertyName);
                var value = (int)p.GetValue(obj, null);

                values.Add(value);
            }

            var firstValue = values[0];

            if (values.Count > 1)
            {
                for (var index = 1; index < values.Count; index++)
                {
                    var item = values[index];
                    if (!firstValue.Equals(item))
                        return null;
                }
            }

            return firstValue;
        }

        private void Initialize()
        {
            var grid = this.CreateGrid();
            this.defaultValue = this.CheckValue();
            this.textBox = new StiTextBox();

            if (this.defaultValue.HasValue)
            {
                this.textBox.Text = this.defaultValue.ToString();
            }

            this.textBox.KeyDown += this.TextBox_KeyDown;
            this.textBox.LostFocus += this.TextBox_LostFocus;
            this.textBox.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(this.textBox);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                var error = false;
                if (int.TryParse(this.textBox.Text, out int val))
                {
                    // Zero is accepted here. Entering "-1" or "abc" restores the text and shows
                    // the error.
                    if (val >= 0)
                        this.SetNewValue(val);
                    else
                        error = true;
                }
                else
                {
                    error = true;
                }

                if (error)
                {
                    if (!this.defaultValue.HasValue)
                        this.textBox.Text = "";
                    else
                        this.textBox.Text = this.defaultValue.ToString();

                    PropertyGridV2Helper.ShowError(this.Shell);
                }
            }
        }

        /// <summary>
        /// Runs on every focus loss, without a changed flag, so leaving the box commits whatever
        /// valid text it holds, and an unchanged value stops in SetNewValue. On a mixed selection
        /// with an empty box, parsing fails and the box stays empty, so nothing is written.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var error = false;
            if (int.TryParse(this.textBox.Text, out int val))
            {
                if (val >= 0)
                    this.SetNewValue(val);
                else
                    error = true;
            }
            else
            {
                error = true;
            }

            // Invalid input is reverted here silently, with no error dialog.
            if (error)
            {
                if (!this.defaultValue.HasValue)
                    this.textBox.Text = "";
                else
                    this.textBox.Text = this.defaultValue.ToString();
            }
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= this.This_Unloaded;
            if (this.textBox != null)
            {
                this.textBox.KeyDown -= this.TextBox_KeyDown;
                this.textBox.LostFocus -= this.TextBox_LostFocus;
                // Commits or reverts the current text before the editor goes away. The handler
                // does not read its sender or event arguments, so null is passed for both.
                this.TextBox_LostFocus(null, null);
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }

        public StiIntProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool startEvent)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            this.Loaded += this.This_Loaded;
            // The Unloaded handler also flushes text that was typed but not confirmed.
            this.Unloaded += this.This_Unloaded;
        }
        #endregion
    }
}
