/*
 * Shows a modal error window saying a dashboard cannot be loaded, with an OK button, a link button
 * and an Escape shortcut. The constructor loads the markup and binds the named controls, then sets
 * localized text and applies theme colors. Both of those later steps use the control fields, so
 * they must run after InitializeComponent. RunAsync picks the dialog's owner: the window passed
 * in, or else the desktop application's main window.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Input;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia
{

    public partial class StiDashboardNotSupportedWindow : Window
    {

        #region Fields
		internal TextBlock labelMessage;
		internal Button buttonHyperlinkLabel;
		internal Button buttonOk;
        #endregion

        public StiDashboardNotSupportedWindow()
        {
            this.InitializeComponent();
            this.Icon = new WindowIcon(StiAppIcons.GetIconStream());
            this.Localize();
            this.DoTheming();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.labelMessage = nameScope.Find<TextBlock>("labelMessage");
                this.buttonHyperlinkLabel = nameScope.Find<Button>("buttonHyperlinkLabel");
                this.buttonOk = nameScope.Find<Button>("buttonOk");
            }

         }

        private void Localize()
        {
            // The localized OK text may contain '&' characters; removing every one keeps them out
            // of the button label.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.labelMessage.Text = StiLocalization.Get("Dashboard", "CannotLoadDashboard");
            this.buttonHyperlinkLabel.Content = StiLocalization.Get("Buttons", "ShowMore");
            this.Title = StiLocalization.Get("Errors", "Error");
        }

        public static async Task RunAsync(Window owner)
        {
            if (owner != null)
                await new StiDashboardNotSupportedWindow().ShowDialog<bool>(owner);
            else if ((Application.Current?.ApplicationLifetime as global::Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime) is {} lifetime)
            {
                // Under any application lifetime other than a classic desktop one, with no owner
                // given, the method returns without showing a window.
                await new StiDashboardNotSupportedWindow().ShowDialog<bool>(lifetime.MainWindow);
            }
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
            this.labelMessage.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Escape closes the dialog with the result false and marks the key handled, so the event
        /// is not passed further.
        /// </summary>
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close(false);
                return;
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // OK closes with the result true, which RunAsync awaits but does not return.
            this.Close(true);
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With UseShellExecute, the operating system opens the address in its default
                // handler. Any exception is caught and ignored, so the window stays open.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "https://www.reports-vendor.example/en/documentation/online/programming-manual/reports_net.htm",
                    UseShellExecute = true
                });
            }
            catch
            {
            }
        }
    }
}
