using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Tells that the file holds a dashboard, which this designer cannot load (the report loaders throw
    /// StiDashboardNotSupportedException for it). OK or Escape closes it.
    /// </summary>
    public class StiDashboardNotSupportedWindow : Window
    {
        #region Methods
        /// <summary>
        /// Shows the window modally, owned by the window of the element when there is one, on the element's thread.
        /// </summary>
        public static void Run(FrameworkElement element = null)
        {
            if (element != null && !element.Dispatcher.CheckAccess())
            {
                element.Dispatcher.Invoke(new System.Action(() => Run(element)));
                return;
            }

            var window = new StiDashboardNotSupportedWindow();
            var owner = element != null ? StiWindowHelper.FindWindow(element) : null;
            if (owner != null)
                window.Owner = owner;
            else
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            window.ShowDialog();
        }
        #endregion

        public StiDashboardNotSupportedWindow()
        {
            this.Title = StiLocalization.Get("Errors", "Error");
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;
            this.ShowInTaskbar = false;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var buttonOk = new Button
            {
                Content = StiLocalization.Get("Buttons", "Ok").Replace("&", ""),
                MinWidth = 80,
                Margin = new Thickness(0, 12, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Right,
                IsDefault = true
            };
            buttonOk.Click += (sender, e) =>
            {
                this.DialogResult = true;
                this.Close();
            };

            var panel = new StackPanel { Margin = new Thickness(16), MaxWidth = 400 };
            panel.Children.Add(new TextBlock { Text = StiLocalization.Get("Dashboard", "CannotLoadDashboard"), TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(buttonOk);
            this.Content = panel;

            this.KeyDown += (sender, e) =>
            {
                if (e.Key != Key.Escape) return;
                e.Handled = true;
                this.Close();
            };
        }
    }
}
