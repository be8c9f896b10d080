/*
 * Shows a modal error dialog saying a dashboard cannot be loaded, with localized texts, an OK
 * button, a button that opens documentation in the browser, and closing on Escape. Callers use the
 * static Run, which builds the dialog on the element's UI thread and gives it that element's
 * window as owner when one is found.
 */
namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiDashboardNotSupportedWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Methods.Contructor
        public StiDashboardNotSupportedWindow()
        {
            this.InitializeComponent();

            // In the designer the constructor returns before the localization lookups, so the
            // XAML's own texts are shown.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();
        }
        #endregion

        #region Localization
        private void Localize()
        {
            // Any '&' characters in the localized OK text are removed before it becomes the button
            // caption.
            this.buttonOk.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.lbMessage.Text = Base.Localization.StiLocalization.Get("Dashboard", "CannotLoadDashboard");
            this.buttonHyperlink.Content = Base.Localization.StiLocalization.Get("Buttons", "ShowMore");
            this.Title = Base.Localization.StiLocalization.Get("Errors", "Error");
        }
        #endregion

        #region Methods
        public static void Run(System.Windows.FrameworkElement element)
        {
            // With no element there is no dispatcher or owner to use, so the dialog opens unowned
            // on the calling thread.
            if (element == null)
            {
                var window = new StiDashboardNotSupportedWindow();
                window.ShowDialog();
            }
            else if (element.Dispatcher.CheckAccess())
            {
                var window = new StiDashboardNotSupportedWindow();

                var parent = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(element);
                if (parent != null) window.Owner = parent;

                window.ShowDialog();
            }
            else
            {
                // From another thread, Invoke runs the same steps on the element's UI thread and
                // blocks the caller until the dialog closes. The sender and RoutedEventArgs
                // arguments only match the handler's signature and are ignored.
                element.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Windows.RoutedEventHandler((sender, e) =>
                    {
                        var window = new StiDashboardNotSupportedWindow();

                        var parent = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(element);
                        if (parent != null) window.Owner = parent;

                        window.ShowDialog();
                    }), element, new System.Windows.RoutedEventArgs());
            }
        }
        #endregion

        #region Events
        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // ShowDialog returns true after OK. Closing by Escape leaves DialogResult unset, so
            // the caller gets false.
            this.DialogResult = true;
            this.Close();
        }

        private void Hyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A failure to launch the browser is ignored and the dialog stays open.
            try
            {
                System.Diagnostics.Process.Start("https://www.reports-docs.example/en/documentation/online/programming-manual/reports_net.htm");
            }
            catch
            {
            }
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                // Marking the key handled stops further processing of Escape before the window
                // closes.
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
    }
}
