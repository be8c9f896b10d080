using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ObtaFen.Helpers;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// The row helpers of the composite properties (chart parts, borders, printer settings…): each adds to the
    /// given panel one row (the localized name and an editor) or one expander for a property of the given object
    /// (a part of the selected object, or a copy the row applies later). An edit writes the value into that
    /// object by reflection, marks the report modified with the row's update flags, raises the grid's value
    /// change and then calls the caller's update (which applies a copy or rebuilds the row).
    /// </summary>
    public abstract partial class StiProperty
    {
        /// <summary>A row of a whole object (an editor button, a composite part) that no property name heads.</summary>
        protected StiProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : this(propertyGrid, objs, null)
        {
        }

        #region Methods
        /// <summary>Gives the keyboard focus back to the designer's page view after an editor window closes.</summary>
        protected void DesignerResetFocus()
        {
            this.Shell.DesignerResetFocus();
        }
        #endregion

        #region Methods.Editors
        protected void AddCheckBox(ref StackPanel panel, object obj, string propName, bool value, PropertyGridV2UpdateDelegate update = null)
        {
            var grid = this.AddGridEx(propName, obj);
            var checkBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox { IsChecked = value };
            checkBox.SetValue(Grid.ColumnProperty, 1);
            checkBox.Checked += (s, e) => this.SetPartValue(obj, propName, true, update);
            checkBox.Unchecked += (s, e) => this.SetPartValue(obj, propName, false, update);
            grid.Children.Add(checkBox);
            panel.Children.Add(grid);
        }

        protected void AddComboBoxEnum(ref StackPanel panel, object obj, string propName, Type enumType, object value, PropertyGridV2UpdateDelegate update = null)
        {
            var grid = this.AddGridEx(propName, obj);
            var comboBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);
            StiEnumHelper.FillValues(comboBox, enumType, value, StiEnumHelper.GetPropertyGridComboBoxItem);
            comboBox.SelectionChanged += (s, e) =>
            {
                if (comboBox.SelectedItem is FrameworkElement item && item.Tag != null)
                    this.SetPartValue(obj, propName, item.Tag, update);
            };
            grid.Children.Add(comboBox);
            panel.Children.Add(grid);
        }

        protected void AddColorButton(ref StackPanel panel, object obj, string propName, System.Windows.Media.Color value, PropertyGridV2UpdateDelegate update = null)
        {
            var grid = this.AddGridEx(propName, obj);
            var colorButton = new Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2ColorButton
            {
                Margin = new Thickness(0, 3, 0, 3),
                SelectedBrush = new System.Windows.Media.SolidColorBrush(value)
            };
            colorButton.SetValue(Grid.ColumnProperty, 1);
            colorButton.SelectedColorChanged += (s, e) => this.SetPartValue(obj, propName, e.Color.ToNetColor(), update);
            grid.Children.Add(colorButton);
            panel.Children.Add(grid);
        }

        protected void AddBrushControl(ref StackPanel panel, object obj, string propName, StiBrush value, PropertyGridV2UpdateDelegate update = null)
        {
            var expander = new PropertyGridV2BrushExpander
            {
                Brush = value.ToWpfBrush(false),
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(propName)
            };

            // The brush editor is built on the first expand, as the brush rows do.
            RoutedEventHandler handler = null;
            handler = (s, e) =>
            {
                if (!expander.IsExpanded || expander.IsBuild) return;
                expander.ExpandedChanged -= handler;
                expander.IsBuild = true;

                var brushControl = new BrushControl(expander)
                {
                    Margin = new Thickness(0, 2, 2, 2),
                    Brush = value
                };
                brushControl.BrushChanged += (s2, e2) => this.SetPartValue(obj, propName, brushControl.Brush, update);
                expander.Content = brushControl;
            };
            expander.ExpandedChanged += handler;
            panel.Children.Add(expander);
        }

        protected void AddFontControl(ref StackPanel panel, object obj, string propName, System.Drawing.Font value, PropertyGridV2UpdateDelegate update = null)
        {
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(propName)
            };

            RoutedEventHandler handler = null;
            handler = (s, e) =>
            {
                if (!expander.IsExpanded || expander.IsBuild) return;
                expander.ExpandedChanged -= handler;
                expander.IsBuild = true;

                var fontControl = new ChangeFontControl
                {
                    FontValue = value,
                    Margin = new Thickness(0, 2, 2, 2)
                };
                fontControl.FontChange += (s2, e2) => this.SetPartValue(obj, propName, fontControl.FontValue, update);
                expander.Content = fontControl;
            };
            expander.ExpandedChanged += handler;
            panel.Children.Add(expander);
        }

        protected void AddTextBoxString(ref StackPanel panel, object obj, string propName, string value, PropertyGridV2UpdateDelegate update = null)
        {
            this.AddTextBox(panel, obj, propName, value, text => text, update);
        }

        protected void AddTextBoxInt(ref StackPanel panel, object obj, string propName, int value, PropertyGridV2UpdateDelegate update = null)
        {
            this.AddTextBox(panel, obj, propName, value.ToString(), text => int.TryParse(text, out var v) ? v : null, update);
        }

        protected void AddTextBoxFloat(ref StackPanel panel, object obj, string propName, float value, PropertyGridV2UpdateDelegate update = null)
        {
            this.AddTextBox(panel, obj, propName, value.ToString(), text => float.TryParse(text, out var v) ? v : null, update);
        }

        protected void AddTextBoxDouble(ref StackPanel panel, object obj, string propName, double value, PropertyGridV2UpdateDelegate update = null)
        {
            this.AddTextBox(panel, obj, propName, value.ToString(), text => double.TryParse(text, out var v) ? v : null, update);
        }

        /// <summary>A size as "width;height" in whole numbers (a marker's size).</summary>
        protected void AddTextBoxSizeInt(ref StackPanel panel, object obj, string propName, System.Drawing.SizeF value, PropertyGridV2UpdateDelegate update = null)
        {
            this.AddTextBox(panel, obj, propName, (int)value.Width + ";" + (int)value.Height, text =>
            {
                var parts = text.Split(';');
                if (parts.Length != 2 || !int.TryParse(parts[0], out var width) || !int.TryParse(parts[1], out var height) || width < 0 || height < 0)
                    return null;
                return new System.Drawing.SizeF(width, height);
            }, update);
        }

        /// <summary>The text of an expression part (its Value), under the name of the property that holds it.</summary>
        protected void AddTextBoxExpression(ref StackPanel panel, object expression, string propName, string value, PropertyGridV2UpdateDelegate update = null)
        {
            var grid = this.AddGridEx(propName, expression);
            var textBox = this.CreatePartTextBox(value, text => text, parsed => this.SetPartValue(expression, "Value", parsed, update));
            grid.Children.Add(textBox);
            panel.Children.Add(grid);
        }

        /// <summary>A number box of its own (no name column) added to a horizontal panel, as the corners of a radius.</summary>
        protected void AddTextWithImage(ref StackPanel panel, object obj, string propName, float value, PropertyGridV2UpdateDelegate update = null)
        {
            var textBox = this.CreatePartTextBox(value.ToString(), text => float.TryParse(text, out var v) ? v : null,
                parsed => this.SetPartValue(obj, propName, parsed, update));
            textBox.Width = 40;
            textBox.ToolTip = PropertyGridV2Helper.GetLocalizeProperty(propName);
            panel.Children.Add(textBox);
        }

        /// <summary>An image kept as bytes: "(Image)" or "(Not assigned)", and a button that loads it from a file.</summary>
        protected void AddImageBytes(ref StackPanel panel, object obj, string propName, byte[] value, PropertyGridV2UpdateDelegate update = null)
        {
            var grid = this.AddGridEx(propName, obj);
            var textBox = new StiTextBox { IsReadOnly = true };
            textBox.SetValue(Grid.ColumnProperty, 1);
            void ShowValue(byte[] bytes) => textBox.Text = "(" + (bytes != null ? StiLocalization.Get("Components", "StiImage") : StiLocalization.Get("Report", "NotAssigned")) + ")";
            ShowValue(value);

            var button = new StiButton3 { Width = 20, Height = 20, Content = "..." };
            button.Click += (s, e) =>
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.emf;*.wmf;*.svg|*.*|*.*" };
                if (dialog.ShowDialog() != true) return;

                var bytes = System.IO.File.ReadAllBytes(dialog.FileName);
                this.SetPartValue(obj, propName, bytes, update);
                ShowValue(bytes);
            };
            textBox.AdditionalData = button;

            grid.Children.Add(textBox);
            panel.Children.Add(grid);
        }

        private void AddTextBox(StackPanel panel, object obj, string propName, string text, Func<string, object> parse, PropertyGridV2UpdateDelegate update)
        {
            var grid = this.AddGridEx(propName, obj);
            var textBox = this.CreatePartTextBox(text, parse, parsed => this.SetPartValue(obj, propName, parsed, update));
            grid.Children.Add(textBox);
            panel.Children.Add(grid);
        }

        /// <summary>
        /// A text box in the editor column that applies its text on Enter or on leaving it when it was changed; a
        /// text that does not parse shows the grid's error and goes back to the last value.
        /// </summary>
        private StiTextBox CreatePartTextBox(string text, Func<string, object> parse, Action<object> apply)
        {
            var textBox = new StiTextBox { Text = text };
            textBox.SetValue(Grid.ColumnProperty, 1);
            var lastText = text;

            void Apply()
            {
                textBox.IsChanged = false;
                if (textBox.Text == lastText) return;

                var parsed = parse(textBox.Text);
                if (parsed == null)
                {
                    textBox.Text = lastText;
                    PropertyGridV2Helper.ShowError(this.Shell);
                    return;
                }

                lastText = textBox.Text;
                apply(parsed);
            }

            textBox.TextChanged += (s, e) => textBox.IsChanged = true;
            textBox.KeyDown += (s, e) =>
            {
                if (e.Key != Key.Return) return;
                e.Handled = true;
                Apply();
            };
            textBox.LostFocus += (s, e) =>
            {
                if (textBox.IsChanged) Apply();
            };
            return textBox;
        }

        /// <summary>
        /// Saves an undo point, writes the value into the object (converted to the property's type where it is another number type),
        /// updates the report with the row's flags, raises the value change and calls the caller's update.
        /// </summary>
        private void SetPartValue(object obj, string propName, object value, PropertyGridV2UpdateDelegate update)
        {
            var property = obj.GetType().GetProperty(propName, BindingFlags.Instance | BindingFlags.Public);
            if (property == null || !property.CanWrite) return;

            if (value != null && !property.PropertyType.IsInstanceOfType(value) && value is IConvertible)
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            }

            var oldValue = property.GetValue(obj);
            this.Shell.designerControl?.UndoRedoSave(PropertyGridV2Helper.GetLocalizeProperty(propName));
            property.SetValue(obj, value);

            this.UpdateReport();
            this.Shell.OnChangeValue(propName, oldValue, value, this.Objs);

            update?.Invoke();
        }
        #endregion
    }
}
