using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SLDesign.Helpers;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The sub-row helpers of the composite rows (a chart's area, title, legend, table): each adds to the given
    /// panel one sub-row (the localized name and an editor) or an expander for a part of the given object. An edit
    /// writes the value into that object, redraws with the row's flags, tells the grid and calls the caller's update.
    /// </summary>
    public abstract partial class StiProperty
    {
        #region Methods.Editors
        protected void AddCheckBox(ref StackPanel panel, object obj, string propName, bool value, Action update = null)
        {
            var grid = AddGrid(propName, 22);
            var checkBox = new PropertyGridCheckBox { IsChecked = value };
            checkBox.SetValue(Grid.ColumnProperty, 1);
            checkBox.CheckedChanged += (s, e) => SetPartValue(obj, propName, s.IsChecked, update);
            grid.Children.Add(checkBox);
            panel.Children.Add(grid);
        }

        protected void AddComboBoxEnum(ref StackPanel panel, object obj, string propName, Type enumType, object value, Action update = null)
        {
            var grid = AddGrid(propName, 22);
            var comboBox = new PropertyGridComboBox();
            comboBox.SetValue(Grid.ColumnProperty, 1);
            StiEnumHelper.FillValues(comboBox, enumType, value, StiEnumHelper.GetPropertyGridComboBoxItem);
            comboBox.SelectionChanged += (s, e) =>
            {
                if (comboBox.SelectedItem is FrameworkElement item && item.Tag != null)
                    SetPartValue(obj, propName, item.Tag, update);
            };
            grid.Children.Add(comboBox);
            panel.Children.Add(grid);
        }

        /// <summary>A line style (the engine's StiPenStyle) in a list.</summary>
        protected void AddStyleControl(ref StackPanel panel, object obj, string propName, StiPenStyle value, Action update = null)
        {
            AddComboBoxEnum(ref panel, obj, propName, typeof(StiPenStyle), value, update);
        }

        protected void AddColorButton(ref StackPanel panel, object obj, string propName, System.Drawing.Color value, Action update = null)
        {
            var grid = AddGrid(propName, 22);
            var colorButton = new PropertyGridColorButton
            {
                Margin = new Thickness(3, 0, 2, 0),
                SelectedBrush = new System.Windows.Media.SolidColorBrush(value.ToWpfColor())
            };
            colorButton.SetValue(Grid.ColumnProperty, 1);
            colorButton.SelectedColorChanged += (s, e) => SetPartValue(obj, propName, e.Color.ToGdiColor(), update);
            grid.Children.Add(colorButton);
            panel.Children.Add(grid);
        }

        protected void AddBrushControl(ref StackPanel panel, object obj, string propName, StiBrush value, Action update = null)
        {
            AddExpander(ref panel, propName, content =>
            {
                var brushControl = new PropertyGridBrushControl(propertyGrid) { Margin = new Thickness(0, 2, 2, 2), Brush = value };
                brushControl.BrushChanged += (s, e) => SetPartValue(obj, propName, brushControl.Brush, update);
                content.Children.Add(brushControl);
            });
        }

        protected void AddFontControl(ref StackPanel panel, object obj, string propName, System.Drawing.Font value, Action update = null)
        {
            AddExpander(ref panel, propName, content =>
            {
                var fontControl = new PropertyGridChangeFontControl { Margin = new Thickness(0, 2, 2, 2), PropertyGridFont = value };
                fontControl.FontChange += (s, e) => SetPartValue(obj, propName, fontControl.PropertyGridFont, update);
                content.Children.Add(fontControl);
            });
        }

        /// <summary>An expander named after a part; its sub-rows are made by the creator on the first opening.</summary>
        protected void AddExpander(ref StackPanel panel, string name, Action<StackPanel> create)
        {
            var expander = new PropertyGridExpander
            {
                Margin = new Thickness(0, 1, 2, 1),
                Header = StiPropertyGridHelper.GetLocalizeProperty(name)
            };
            RoutedEventHandler handler = null;
            handler = (s, e) =>
            {
                if (!expander.IsExpanded || expander.IsBuild) return;
                expander.ExpandedChanged -= handler;
                expander.IsBuild = true;

                var content = new StackPanel();
                create(content);
                expander.Content = content;
            };
            expander.ExpandedChanged += handler;
            panel.Children.Add(expander);
        }

        protected void AddTextBoxString(ref StackPanel panel, object obj, string propName, string value, Action update = null)
        {
            AddTextBox(panel, obj, propName, value, text => text, update);
        }

        protected void AddTextBoxInt(ref StackPanel panel, object obj, string propName, int value, Action update = null)
        {
            AddTextBox(panel, obj, propName, value.ToString(), text => int.TryParse(text, out var v) ? v : null, update);
        }

        protected void AddTextBoxFloat(ref StackPanel panel, object obj, string propName, float value, Action update = null)
        {
            AddTextBox(panel, obj, propName, value.ToString(), text => float.TryParse(text, out var v) ? v : null, update);
        }

        protected void AddTextBoxDouble(ref StackPanel panel, object obj, string propName, double value, Action update = null)
        {
            AddTextBox(panel, obj, propName, value.ToString(), text => double.TryParse(text, out var v) ? v : null, update);
        }

        /// <summary>A size as "width;height" in whole numbers (a legend marker's size).</summary>
        protected void AddTextBoxSizeInt(ref StackPanel panel, object obj, string propName, System.Drawing.SizeF value, Action update = null)
        {
            AddTextBox(panel, obj, propName, (int)value.Width + ";" + (int)value.Height, text =>
            {
                var parts = text.Split(';');
                if (parts.Length != 2 || !int.TryParse(parts[0], out var width) || !int.TryParse(parts[1], out var height) || width < 0 || height < 0)
                    return null;
                return new System.Drawing.SizeF(width, height);
            }, update);
        }

        /// <summary>The text of an expression (its Value), under the name of the property that holds it.</summary>
        protected void AddTextBoxExpression(ref StackPanel panel, StiExpression expression, string propName, Action update = null)
        {
            AddTextBox(panel, expression, propName, expression.Value, text => text, update, "Value");
        }

        /// <summary>
        /// A text box that applies its text on Enter or when it loses the focus changed; a text that does not parse
        /// shows the grid's error and goes back to the last value.
        /// </summary>
        private void AddTextBox(StackPanel panel, object obj, string propName, string text, Func<string, object> parse, Action update, string targetName = null)
        {
            var grid = AddGrid(propName, 22);
            var textBox = new PropertyGridTextBox { Text = text };
            textBox.SetValue(Grid.ColumnProperty, 1);
            var lastText = text;

            void Apply()
            {
                if (textBox.Text == lastText) return;
                var parsed = parse(textBox.Text);
                if (parsed == null)
                {
                    textBox.Text = lastText;
                    StiPropertyGridHelper.ShowError(propertyGrid);
                    return;
                }
                lastText = textBox.Text;
                SetPartValue(obj, targetName ?? propName, parsed, update);
            }

            textBox.KeyDown += (s, e) =>
            {
                if (e.Key != Key.Enter) return;
                e.Handled = true;
                Apply();
            };
            textBox.LostFocus += (s, e) => Apply();
            grid.Children.Add(textBox);
            panel.Children.Add(grid);
        }

        private void SetPartValue(object obj, string propName, object value, Action update)
        {
            var property = obj.GetType().GetProperty(propName, BindingFlags.Instance | BindingFlags.Public);
            if (property == null || !property.CanWrite) return;

            if (value != null && !property.PropertyType.IsInstanceOfType(value) && value is IConvertible)
            {
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            }
            property.SetValue(obj, value, null);

            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
            propertyGrid.OnChangeValue();
            update?.Invoke();
        }
        #endregion
    }
}
