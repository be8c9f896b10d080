using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.SL.MessageBox
{
    /// <summary>
    /// The SL message box's window: the text, the sign's name and the asked buttons; a button closes the window
    /// and raises its event.
    /// </summary>
    public class StiMessageBox : Window, IStiMessageBox
    {
        public event RoutedEventHandler ButtonYesClick;
        public event RoutedEventHandler ButtonNoClick;
        public event RoutedEventHandler ButtonCancelClick;
        public event RoutedEventHandler ButtonOkClick;

        private void AddButton(StackPanel panel, string text, RoutedEventHandler handler)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                Close();
                handler?.Invoke(this, e);
            };
            panel.Children.Add(button);
        }

        public void Show(string text, object owner)
        {
            Show(text, string.Empty, StiMessageBoxButton.OK, StiMessageBoxImage.None, owner);
        }

        public void Show(string text, string caption, StiMessageBoxButton button)
        {
            Show(text, caption, button, StiMessageBoxImage.None, null);
        }

        public void Show(string text, string caption, StiMessageBoxButton button, object owner)
        {
            Show(text, caption, button, StiMessageBoxImage.None, owner);
        }

        public void Show(string text, string caption, StiMessageBoxButton button, StiMessageBoxImage image, object owner)
        {
            Title = caption;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (owner is Window window) Owner = window;

            var root = new StackPanel { Margin = new Thickness(12) };
            if (image != StiMessageBoxImage.None)
                root.Children.Add(new TextBlock { Text = image.ToString(), FontWeight = FontWeights.Bold });
            root.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            switch (button)
            {
                case StiMessageBoxButton.OK:
                    AddButton(buttons, "OK", (s, e) => ButtonOkClick?.Invoke(s, e));
                    break;
                case StiMessageBoxButton.OKCancel:
                    AddButton(buttons, "OK", (s, e) => ButtonOkClick?.Invoke(s, e));
                    AddButton(buttons, "Cancel", (s, e) => ButtonCancelClick?.Invoke(s, e));
                    break;
                case StiMessageBoxButton.YesNo:
                    AddButton(buttons, "Yes", (s, e) => ButtonYesClick?.Invoke(s, e));
                    AddButton(buttons, "No", (s, e) => ButtonNoClick?.Invoke(s, e));
                    break;
                default:
                    AddButton(buttons, "Yes", (s, e) => ButtonYesClick?.Invoke(s, e));
                    AddButton(buttons, "No", (s, e) => ButtonNoClick?.Invoke(s, e));
                    AddButton(buttons, "Cancel", (s, e) => ButtonCancelClick?.Invoke(s, e));
                    break;
            }
            root.Children.Add(buttons);
            Content = root;
            Show();
        }
    }
}
