using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Editor.Wpf.Search;

namespace Stimulsoft.Editor.Wpf.Dialogs
{
    /// <summary>
    /// The box that a search panel shows over its editor: the text to find, with buttons for the previous and next
    /// match and to close; Enter finds the next match, Shift+Enter the previous one, Escape closes.
    /// </summary>
    public sealed class FindBox : Border
    {
        #region Fields
        private readonly SearchPanel panel;
        #endregion

        #region Properties
        public TextBox PatternBox { get; }
        #endregion

        private Button CreateButton(string content, RoutedEventHandler click)
        {
            var button = new Button
            {
                Content = content,
                Width = 22,
                Margin = new Thickness(2, 0, 0, 0),
                Focusable = false
            };
            button.Click += click;
            return button;
        }

        private void PatternBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
                    panel.FindPrevious();
                else
                    panel.FindNext();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                panel.Close();
                e.Handled = true;
            }
        }

        public FindBox(SearchPanel panel)
        {
            this.panel = panel;

            Background = SystemColors.ControlBrush;
            BorderBrush = Brushes.Gray;
            BorderThickness = new Thickness(1);
            Padding = new Thickness(4);

            PatternBox = new TextBox { Width = 160 };
            PatternBox.PreviewKeyDown += PatternBox_PreviewKeyDown;

            var stack = new StackPanel { Orientation = Orientation.Horizontal };
            stack.Children.Add(PatternBox);
            stack.Children.Add(CreateButton("\u25B2", (s, e) => panel.FindPrevious()));
            stack.Children.Add(CreateButton("\u25BC", (s, e) => panel.FindNext()));
            stack.Children.Add(CreateButton("\u00D7", (s, e) => panel.Close()));
            Child = stack;
        }
    }
}
