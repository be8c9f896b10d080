/*
 * Edits a PointF property on one or more selected objects through separate X and Y text boxes. The
 * controls are built only once, on the first Loaded event, when CheckValue reads every object's
 * point to decide what each box shows. Pressing Return, or losing focus after a real edit, sends
 * the text to ApplyNewValue. That method parses it, changes only that coordinate on every object
 * through SetX or SetY, then refreshes the report and raises the change event. defaultX and
 * defaultY are read only at load time and supply the fallback text for rejected input.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;
using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiPointFProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Null when the selected objects have different X values, and then the X box starts empty;
        /// defaultY follows the same rule for Y.
        /// </summary>
        private float? defaultX;
        private float? defaultY;

        private StiTextBox textBoxX;
        private StiTextBox textBoxY;
        #endregion

        #region Methods
        private void ApplyNewValue(StiTextBox textBox)
        {
            // Clearing the flag first means a later focus loss will not apply the same text again
            // after a Return or a rejected entry.
            textBox.IsChanged = false;

            float numValue;
            if (!float.TryParse(textBox.Text, out numValue))
            {
                // Picks the load-time value for the box that sent the text, so mixed values
                // restore an empty box and a shared value restores that value.
                float? num = null;

                if (textBoxX == textBox)
                    num = defaultX;

                else if (textBoxY == textBox)
                    num = defaultY;

                if (num == null)
                    textBox.Text = "";

                else
                    textBox.Text = num.ToString();

                PropertyGridV2Helper.ShowError(Shell);
                return;
            }

            if (textBoxX == textBox)
                this.SetX(numValue);

            else if (textBoxY == textBox)
                this.SetY(numValue);

            // Reached only after a successful parse; the early return above skips both the refresh
            // and the change event.
            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid, false, false);
            InvokeValueChanged(null, null);
        }

        private void SetX(float newX)
        {
            foreach (object obj in Objs)
            {
                var info = obj.GetType().GetProperty(PropertyName);
                // PointF is a value type, so unboxing yields a copy; the changed copy must be
                // written back with SetValue, or the object keeps its old point.
                var val = (PointF) info.GetValue(obj, null);
                // Only X is replaced, so each object keeps its own Y. For example, points (1,2)
                // and (3,4) with X set to 5 become (5,2) and (5,4).
                val.X = newX;
                info.SetValue(obj, val);
            }
        }

        private void SetY(float newY)
        {
            foreach (object obj in Objs)
            {
                var info = obj.GetType().GetProperty(PropertyName);
                var val = (PointF) info.GetValue(obj, null);
                val.Y = newY;
                info.SetValue(obj, val);
            }
        }

        private void CheckValue()
        {
            var newValue = new List<PointF>();

            foreach (object obj in Objs)
            {
                PropertyInfo info = obj.GetType().GetProperty(PropertyName);
                var value = (PointF) info.GetValue(obj, null);

                newValue.Add(value);
            }

            // Needs at least one selected object; the first point seeds both defaults before the
            // others are compared.
            var pointF = newValue[0];
            this.defaultX = pointF.X;
            this.defaultY = pointF.Y;

            if (newValue.Count > 1)
            {
                for (int i = 1; i < newValue.Count; i++)
                {
                    var point = newValue[i];
                    // Once a coordinate has become null it stays null. For points (1,2), (3,2),
                    // (1,2), defaultX becomes null at the second point and defaultY stays 2.
                    if (this.defaultX != null)
                        if (this.defaultX != point.X)
                            this.defaultX = null;

                    if (this.defaultY != null)
                        if (this.defaultY != point.Y)
                            this.defaultY = null;
                }
            }
        }

        private void Initialize()
        {
            var grid = this.CreateGrid(null, 32);

            this.CheckValue();

            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.SetValue(Grid.ColumnProperty, 1);

            #region X TextBox
            this.textBoxX = new StiTextBox
            {
                Icon = "X",
                VerticalAlignment = VerticalAlignment.Center,
                Width = 80
            };

            if (this.defaultX != null)
                this.textBoxX.Text = this.defaultX.ToString();

            this.textBoxX.KeyDown += this.TextBox_KeyDown;
            this.textBoxX.LostFocus += TextBox_LostFocus;

            panel.Children.Add(this.textBoxX);
            #endregion

            #region Y TextBox
            this.textBoxY = new StiTextBox
            {
                Icon = "Y",
                VerticalAlignment = VerticalAlignment.Center,
                Width = 80
            };
            this.textBoxY.Margin = new Thickness(12, 0, 0, 0);
            this.textBoxY.SetValue(Grid.ColumnProperty, 2);

            if (this.defaultY != null)
                this.textBoxY.Text = this.defaultY.ToString();

            this.textBoxY.KeyDown += this.TextBox_KeyDown;
            this.textBoxY.LostFocus += TextBox_LostFocus;

            panel.Children.Add(this.textBoxY);
            #endregion

            grid.Children.Add(panel);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps a later Loaded event, such as one after the control is
            // re-attached to the visual tree, from building the grid a second time.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion

        #region Methods.EventHandlers
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (StiTextBox) sender;

            // Focus loss applies the text only after a key other than Return, Tab or Shift has
            // been typed since the last apply.
            if (textBox.IsChanged == false)
                return;

            e.Handled = true;
            this.ApplyNewValue(textBox);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = (StiTextBox) sender;

            // Return applies the text at once; any other key except Tab and the Shift keys marks
            // the box as edited, so that focus loss applies it later.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                this.ApplyNewValue(textBox);
            }
            else if (e.Key != Key.Tab && e.Key != Key.LeftShift && e.Key != Key.RightShift)
                textBox.IsChanged = true;
        }
        #endregion

        #region Properties

        #endregion
        public StiPointFProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName) : base(propertyGrid, objs, propertyName)
        {
            this.Loaded += this.This_Loaded;
        }
    }
}
