using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// The layout of the editor rows written in code (the rows of the other editors stand in their XAML): the
    /// property's name in a 123-pixel column and the editor in the rest.
    /// </summary>
    internal static class StiPropertyControlLayout
    {
        internal static Grid Create(UserControl control, out StiLabel labelName, UIElement editor)
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(123) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            labelName = new StiLabel();
            grid.Children.Add(labelName);

            Grid.SetColumn(editor, 1);
            grid.Children.Add(editor);

            control.Content = grid;
            return grid;
        }

        /// <summary>A read-only text box with a "..." button inside it.</summary>
        internal static StiTextBox CreateEditorBox(RoutedEventHandler click)
        {
            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            button.Click += click;

            return new StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true
            };
        }
    }
}
