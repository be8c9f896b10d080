// Stand-in: the window that asks whether to install the WebView2 runtime for the AI window (whose install is not reached
// here, see DorlaRelView2Installer): it says the runtime is missing and answers as the user closes it.
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.DraleBex
{
    internal sealed class StiInstallWebView2MessageWindow : Window
    {
        public StiInstallWebView2MessageWindow()
        {
            Title = "WebView2";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var buttonInstall = new Button { Content = "Install", Margin = new Thickness(4), MinWidth = 80, IsDefault = true };
            buttonInstall.Click += (s, e) => DialogResult = true;
            var buttonCancel = new Button { Content = "Cancel", Margin = new Thickness(4), MinWidth = 80, IsCancel = true };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(buttonInstall);
            buttons.Children.Add(buttonCancel);

            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = "The AI assistant needs the Microsoft Edge WebView2 runtime, which is not installed." });
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
