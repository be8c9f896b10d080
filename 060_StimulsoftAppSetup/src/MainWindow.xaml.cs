/*
 * Runs a WPF installer window around a WixSharp GenericSetup subclass. The constructor fills
 * localized texts, and the Loaded handler creates the setup from App.MsiFile, binds it as
 * DataContext and hooks its completion event. Button handlers then start install, uninstall or
 * cancellation. The window moves between initial, running and finished button layouts, with an
 * error mode layered on the finished one. The setup reports back through InUiThread, so completion
 * handling runs on the dispatcher thread. Texts are chosen among German, Russian and English
 * through the Locale flags.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WixSharp.UI;
using Application = System.Windows.Application;

namespace Stimulsoft.App.Setup
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created in This_Loaded and also used as the window's DataContext for bindings.
        /// </summary>
        internal ProductSetup Setup { get; set; }
        /// <summary>
        /// Set only by the install button; SetFinishMode reads it to show the Run button and
        /// relabel Close, so an uninstall ends without either.
        /// </summary>
        private bool isInstalling;

        /// <summary>
        /// Set once the user confirms cancellation; SetErrorMode then keeps the error panel hidden,
        /// so the outcome of a cancelled run is not shown as an error.
        /// </summary>
        private bool isCancel;

        public MainWindow()
        {
            // Named controls exist only after InitializeComponent, so every text assignment below
            // must follow it.
            this.InitializeComponent();

            this.textBlockProductName.Text = "Stimulsoft Server";
            this.Title = GetTitle();
            this.SetLogoImage();
            this.SetDescription();
            this.SetLicenseAcceptText();

            // Runs last so its German or Russian captions replace the XAML defaults; for any other
            // locale those defaults stay.
            this.Localize();
        }

        private void Localize()
        {
            if (Locale.IsDe)
            {
                this.labelButtonCancel.Text = "ABBRECHEN";
                this.labelButtonClose.Text = "SCHLIEßEN";
                this.labelButtonInstall.Text = "INSTALLIEREN";
                this.labelButtonRun.Text = "AUSFÜHREN";
                this.labelButtonUnInstall.Text = "LÖSCHEN";
                this.textShowLog.Text = "PROTOKOLL";
            }
            else if (Locale.IsRu)
            {
                this.labelButtonCancel.Text = "ОТМЕНА";
                this.labelButtonClose.Text = "ЗАКРЫТЬ";
                this.labelButtonInstall.Text = "УСТАНОВИТЬ";
                this.labelButtonRun.Text = "ЗАПУСК";
                this.labelButtonUnInstall.Text = "УДАЛИТЬ";
                this.textShowLog.Text = "Журнал";
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Setup = new ProductSetup(App.MsiFile);
                // Gives the setup a way to run its callbacks on this window's dispatcher, so the
                // completion handler below can touch controls.
                this.Setup.InUiThread = this.InUiThread;
                this.Setup.SetupComplete += () =>
                {
                    // A null status, or one equal to "success" in any letter case, counts as
                    // success; anything else becomes an error whose text links to the log file.
                    if (this.Setup.ErrorStatus != null && this.Setup.ErrorStatus.ToLowerInvariant() != "success")
                        this.SetErrorMode(this.Setup.ErrorStatus, true);
                    else
                    {
                        // IsFinished raises change notifications, which refresh bindings on the
                        // DataContext set below.
                        this.Setup.IsFinished = true;
                        this.SetFinishMode();
                    }
                };
                this.DataContext = this.Setup;

                // Must follow creating Setup, because the layout depends on its CanInstall,
                // CanRepair and CanUnInstall flags.
                this.SetInitialMode();
                this.buttonRun.IsEnabled = this.AllowRun();
            }
            catch (Exception ex)
            {
                // A failure to create the setup from the MSI is shown in the error panel instead
                // of escaping the handler.
                this.SetErrorMode(ex);
            }
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Closing while the setup runs needs confirmation: Yes flags cancellation and lets
                // the window close, while No sets e.Cancel so the window stays open.
                if (this.Setup.IsRunning)
                {
                    if (this.ShowCancelDialog() == MessageBoxResult.Yes)
                    {
                        this.isCancel = true;
                        this.Setup.CancelRequested = true;
                    }
                    else
                        e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private void This_StateChanged(object sender, EventArgs e)
        {
            // Snaps a maximized window back to normal size, so the window never stays maximized.
            if (this.WindowState == WindowState.Maximized) this.WindowState = WindowState.Normal;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through Close, so it still triggers the running-setup confirmation in
            // This_Closing.
            if (e.Key == Key.Escape) this.Close();
        }

        private void ButtonInstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears a cancellation flag left over from an earlier confirmation before the new
                // run starts.
                this.Setup.CancelRequested = false;
                // Must be set before the run so that SetFinishMode later shows the Run button and
                // the Finish caption.
                this.isInstalling = true;
                this.SetRunningMode();
                this.Install();
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private void ButtonUninstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.SetRunningMode();
                this.Setup.CancelRequested = false;
                // Uninstall leaves isInstalling false, so the finished layout offers no Run
                // button.
                this.Setup.StartUninstall();
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a Yes answer sets the flags; the layout stays in running mode here.
                if (this.ShowCancelDialog() == MessageBoxResult.Yes)
                {
                    this.isCancel = true;
                    this.Setup.CancelRequested = true;
                }
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private void ButtonRun_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Disabled while the address is handed off, and re-enabled in finally whether or
                // not that succeeds.
                this.buttonRun.IsEnabled = false;

                // Passes the server's local web address to Process.Start and then closes the
                // installer; a failure goes to the error panel instead.
                Process.Start("http://localhost:40010/");

                this.Close();
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
            finally
            {
                this.buttonRun.IsEnabled = true;
            }
        }

        private void TextErrorStatusHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This link exists only when SetErrorMode was called with showHyperlink true.
                Process.Start(this.Setup.LogFile);
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private void ShowLog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process.Start(this.Setup.LogFile);
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private void LicenseHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Owned by this window so it stays in front of it; ShowDialog blocks until the
                // license window closes.
                LicenseWindow window = new LicenseWindow
                {
                    Owner = this
                };

                window.ShowDialog();
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        /// <summary>
        /// Returns Yes or No from the localized confirmation box; both the Cancel button and the
        /// closing handler rely on it.
        /// </summary>
        private MessageBoxResult ShowCancelDialog() => StiMessageBox.Show(this, GetCancelDialogMessage(), GetTitle(), MessageBoxButton.YesNo);

        private static string GetCancelDialogMessage()
        {
            if (Locale.IsDe)
                return "Möchten Sie wirklich die Installation abbrechen?";

            if (Locale.IsRu)
                return "Вы действительно хотите отменить процесс установки?";

            return "Do you really want to cancel installation process?";
        }

        private void SetInitialMode()
        {
            // Each control shows only when the setup reports the matching capability; Cancel, the
            // log link and the error panel start hidden.
            this.labelAcceptLicense.Visibility = this.To(this.Setup.CanInstall);
            this.buttonRun.Visibility = this.To(this.Setup.CanRepair);
            this.buttonInstall.Visibility = this.To(this.Setup.CanInstall);
            this.buttonUnInstall.Visibility = this.To(this.Setup.CanUnInstall);

            this.buttonCancel.Visibility = this.To(false);
            this.textShowLog.Visibility = this.To(false);

            this.errorPanel.Visibility = this.To(false);

            // Runs last because a missing or old IIS switches to error mode and hides the install
            // controls that were just made visible.
            this.CheckServerIIS();
        }

        private void SetErrorMode(Exception e) => this.SetErrorMode(e.Message, false);

        /// <summary>
        /// Renders str in red, as a hyperlink to the log file when showHyperlink is true, then
        /// switches to the finished layout.
        /// </summary>
        private void SetErrorMode(string str, bool showHyperlink)
        {
            // A confirmed cancellation keeps the panel hidden, while the finished layout below
            // still applies.
            this.errorPanel.Visibility = this.To(!this.isCancel);
            this.textErrorStatus.Inlines.Clear();

            if (showHyperlink)
            {
                Hyperlink link = new Hyperlink(new Run(str)) { Foreground = Brushes.Red };
                link.Click += new RoutedEventHandler(this.TextErrorStatusHyperlink_Click);
                this.textErrorStatus.Inlines.Add(link);
            }
            else
                this.textErrorStatus.Inlines.Add(new Run(str) { Foreground = Brushes.Red });

            // SetFinishMode shows the Run button after an install, so it is hidden again
            // afterwards; this order must stay.
            this.SetFinishMode();

            this.buttonRun.Visibility = this.To(false);
        }

        private void SetRunningMode()
        {
            this.buttonRun.Visibility = this.To(false);
            this.labelAcceptLicense.Visibility = this.To(false);
            this.buttonInstall.Visibility = this.To(false);
            this.buttonUnInstall.Visibility = this.To(false);

            this.buttonClose.Visibility = this.To(false);
            this.buttonCancel.Visibility = this.To(true);
        }

        private void SetFinishMode()
        {
            this.buttonClose.Visibility = this.To(true);
            this.buttonCancel.Visibility = this.To(false);
            // Run and the Finish caption appear only after an install; after an uninstall, Close
            // keeps its caption.
            this.buttonRun.Visibility = this.To(this.isInstalling);
            this.buttonRun.IsEnabled = AllowRun();
            if (this.isInstalling)
                this.labelButtonClose.Text = GetFinishButtonMessage();
        }

        private static string GetFinishButtonMessage()
        {
            if (Locale.IsDe)
                return "BEENDEN";

            if (Locale.IsRu)
                return "ЗАВЕРШИТЬ";

            return "FINISH";
        }

        /// <summary>
        /// Collapsed rather than Hidden, so controls that are not shown take no layout space.
        /// </summary>
        private Visibility To(bool visible) => visible ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Runs action at once when called on the window's thread; otherwise it queues the action
        /// on the dispatcher and returns without waiting.
        /// </summary>
        public void InUiThread(Action action)
        {
            if (this.Dispatcher.CheckAccess())
                action();
            else
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }

        private void Install()
        {
            try
            {
                this.Setup.StartInstall();
            }
            catch (Exception ex)
            {
                this.SetErrorMode(ex);
            }
        }

        private bool AllowRun()
        {
            return true;
        }

        /// <summary>
        /// BeginInit and EndInit bracket setting UriSource, as BitmapImage requires; the relative
        /// path resolves to Images/Server.png.
        /// </summary>
        private void SetLogoImage()
        {
            string serviceName = "Server";

            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.UriSource = new Uri("Images/" + serviceName + ".png", UriKind.Relative);
            bitmapImage.EndInit();
            this.imageLogo.Source = bitmapImage;
        }

        private static string GetTitle()
        {
            if (Locale.IsDe)
                return "Stimulsoft Server Installation";

            if (Locale.IsRu)
                return "Stimulsoft Server установка";

            return "Stimulsoft Server Setup";
        }

        private void SetDescription()
        {
            this.labelDescription.Inlines.Clear();
            this.labelDescription.Inlines.Add(GetDescriptionMessage1());
            this.labelDescription.Inlines.Add(new LineBreak());
            this.labelDescription.Inlines.Add(GetDescriptionMessage2());
        }

        private static string GetDescriptionMessage1()
        {
            if (Locale.IsDe)
                return "Vollfunktionelle Plattform für die Arbeit ";

            if (Locale.IsRu)
                return "Полнофункциональная платформа для работы ";

            return "The platform for full cycle working ";
        }

        private static string GetDescriptionMessage2()
        {
            if (Locale.IsDe)
                return  "mit analytischen Berichten in Ihrem Unternehmen ";

            if (Locale.IsRu)
                return "с аналитическими отчетами в вашей организации";

            return "with reporting and dashboards in your organization";
        }

        private void SetLicenseAcceptText()
        {
            // Only the Russian locale replaces the label's XAML content, with a sentence ending in
            // a hyperlink that opens the license window.
            if (!Locale.IsRu) return;

            string str = Locale.IsDe ? " Lizenzvereinbarung" : "лицензионным соглашением";
            Hyperlink link = new Hyperlink(new Run(str));
            link.Click += LicenseHyperlink_Click;

            this.labelAcceptLicense.Inlines.Clear();
            this.labelAcceptLicense.Inlines.Add(Locale.IsDe ? "Durch Klicken auf 'INSTALLIEREN', stimmen Sie der " : "Нажимая кнопку 'УСТАНОВИТЬ', вы соглашаетесь с ");
            this.labelAcceptLicense.Inlines.Add(link);

            this.labelAcceptLicense.FontSize = 10.5D;
        }

        private void CheckServerIIS()
        {
            // Skipped when installing is not offered, so uninstall or repair states never see the
            // IIS error.
            if (!this.Setup.CanInstall) return;

            // Version 5 or later passes; for example, MajorVersion 10 and MinorVersion 0 give 10.0
            // and pass, while a missing key gives 0.0 and fails.
            if (this.GetIisVersion().Major >= 5) return;
            string str = GetServerIISMessage();
            SetErrorMode(str, false);

            // Отменяем установку
            this.labelAcceptLicense.Visibility = Visibility.Collapsed;
            this.buttonInstall.Visibility = Visibility.Collapsed;
        }

        private static string GetServerIISMessage()
        {
            if (Locale.IsDe)
                return "Installieren Sie Internet Information Services 5.0 oder höher.";

            if (Locale.IsRu)
                return "Вам необходимо установить Internet Information Services 5.0 или выше.";

            return "You need Internet Information Services 5.0 or above.";
        }

        public Version GetIisVersion()
        {
            // Reads the IIS version values under HKLM Software\Microsoft\InetStp, and using
            // disposes the key. Each value defaults to -1 when absent, and either -1 yields 0.0,
            // as a missing key does.
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp"))
            {
                if (key != null)
                {
                    int version = (int)key.GetValue("MajorVersion", -1);
                    int minorVersion = (int)key.GetValue("MinorVersion", -1);
                    if (version != -1 && minorVersion != -1)
                        return new Version(version, minorVersion);

                    return new Version(0, 0);
                }
                else
                    return new Version(0, 0);
            }
        }
    }
}
