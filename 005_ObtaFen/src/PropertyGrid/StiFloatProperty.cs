/*
 * Edits a float property of the selected objects through a text box that commits on Enter, or on
 * focus loss after an edit. The box is built on Loaded and is prefilled only when every selected
 * object holds the same value, with NaN read as 0. Committed text is parsed, checked against the
 * sign rule given to the constructor and written to every object by SetNewValue, which skips
 * values equal to the last committed one. Enter reports rejected input and restores the text,
 * while focus loss drops it silently.
 */
namespace ObtaFen.PropertyGrid
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Report.PropertyGrid;

    [DesignTimeVisible(false)]
    public sealed class StiFloatProperty : StiProperty
    {
        #region Fields
        private StiTextBox textBox;
        /// <summary>
        /// Last committed value, or the common initial value. It is null when the selection holds
        /// differing values and nothing has been committed.
        /// </summary>
        private float? defaultValue;
        private bool canBeNegative;
        /// <summary>
        /// Set by any text edit and cleared on commit, so focus loss commits only when the text was
        /// edited since the last Enter.
        /// </summary>
        private bool isChanged;
        #endregion

        #region Methods
        /// <summary>
        /// The equality check makes a repeated commit of the same number a no-op, such as Enter on
        /// 2.5 followed by focus loss. With a null defaultValue the comparison is false, so the
        /// first commit always goes through.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var v = (float) value;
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
        /// Returns the common value, or null when any object differs. For example, 1.5 and 1.5 give
        /// 1.5, NaN and 0 give 0, and 1.5 and 2 give null. Needs at least one object.
        /// </summary>
        private float? CheckValue()
        {
            var values = new List<float>();
            foreach (var obj in this.Objs)
            {
                var p = obj.GetType().GetProperty(this.PropertyName);
                var value = (float) p.GetValue(obj, null);

                if (float.IsNaN(value))
                    values.Add(0f);
                else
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
            var g = this.CreateGrid();

            this.textBox = new StiTextBox
            {
                VerticalAlignment = VerticalAlignment.Center
            };

            this.textBox.SetValue(Grid.ColumnProperty, 1);
            // The handlers are attached after the initial text is set, so prefilling the box does
            // not mark it as changed.
            var value = this.CheckValue();
            if (value.HasValue)
            {
                if (!float.IsNaN(value.GetValueOrDefault()))
                    this.defaultValue = value.GetValueOrDefault();

                this.textBox.Text = this.defaultValue.ToString();
            }

            this.textBox.KeyDown += this.OnTextBoxKeyDown;
            this.textBox.TextChanged += this.OnTextBoxTextChanged;
            this.textBox.LostFocus += this.OnTextBoxLostFocus;
            g.Children.Add(this.textBox);
        }

        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                this.isChanged = false;
                var error = false;
                // float.TryParse without a format provider uses the current culture's number
                // format.
                if (float.TryParse(this.textBox.Text, out float val))
                {
                    // When negatives are disallowed, zero is rejected as well, because only values
                    // greater than 0 pass; entering "0" shows the error.
                    if (this.canBeNegative)
                        this.SetNewValue(val);
                    else if (val > 0)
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
                    // On a rejected value the text goes back to the last committed value, for
                    // example "-2" with canBeNegative false empties the box again when the selected
                    // values differ and nothing was set before.
                    this.textBox.Text = this.defaultValue.ToString();
                    PropertyGridV2Helper.ShowError(this.Shell);
                }
            }
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Also fires when the Enter handler restores the text. The next focus loss then
            // re-parses that value, and SetNewValue ignores it when it equals defaultValue.
            this.isChanged = true;
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike Enter, rejected or unparsable text is left in the box with no error, and
            // isChanged is cleared either way.
            if (this.isChanged && float.TryParse(this.textBox.Text, out float val))
            {
                if (this.canBeNegative)
                    this.SetNewValue(val);
                else if (val > 0)
                    this.SetNewValue(val);
            }

            this.isChanged = false;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }

        public StiFloatProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool canBeNegative)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // False makes both the Enter and the focus-loss paths refuse zero and negative input;
            // true accepts any parsed float.
            this.canBeNegative = canBeNegative;
            this.Loaded += this.This_Loaded;
        }
        #endregion
    }
}
