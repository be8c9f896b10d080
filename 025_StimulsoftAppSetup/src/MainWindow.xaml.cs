/*
 * Runs a WPF installer window around a ProductSetup built from the MSI file. On load it creates
 * the setup object, binds it as the DataContext and shows the install, run or uninstall buttons
 * that the setup's flags allow. The install and uninstall buttons switch the window to a running
 * layout and start the setup. The SetupComplete callback later picks the error or finish layout
 * from ErrorStatus. Cancel requests come from the cancel button or from closing while running, and
 * they only set CancelRequested after a Yes answer. A second group of handlers keeps four database
 * toggle buttons mutually exclusive and edits connection strings held by the static config loader,
 * which the next-step button loads and saves.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Stimulsoft.App.Setup.Controls;
using Stimulsoft.App.Setup.Images;
using Stimulsoft.App.Setup.Server;
using WixSharp;
using ErrorEventArgs = System.IO.ErrorEventArgs;

namespace Stimulsoft.App.Setup
{
    public partial class MainWindow
    {
        #region Fields
        /// <summary>
        /// Product name used in the header, the window title, the launch checkbox label and the
        /// title texts below.
        /// </summary>
        private const string Designer = "Stimulsoft Designer";

        /// <summary>
        /// Set only by the install button. SetFinishMode reads it to show the launch checkbox and
        /// relabel Close as Finish, so neither happens after an uninstall.
        /// </summary>
        private bool isInstalling;
        /// <summary>
        /// Set once the user confirms a cancel. SetErrorMode then keeps the error panel collapsed,
        /// so a non-success completion that follows a cancel is not shown in red.
        /// </summary>
        private bool isCancel;
        private bool iis5IsRequired;
        /// <summary>
        /// Set by the uninstall button. ButtonClose_Click checks it so the application is not
        /// launched after an uninstall, even if the checkbox is ticked.
        /// </summary>
        private bool isUninstallProcess;
        /// <summary>
        /// Server wizard step. It starts at the enum's default value, the Next button advances it
        /// to Settings and then to Install, and the Back button returns it to Settings.
        /// </summary>
        private StiServerInstallationSteps serverInstallationSteps;
        #endregion

        #region Properties
        /// <summary>
        /// Assigned in This_Loaded and bound as the DataContext. The handlers below dereference it,
        /// so they expect the Loaded handler to have run.
        /// </summary>
        internal ProductSetup Setup { get; set; }
        #endregion

        #region Methods
        public MainWindow()
        {
            // Must run first, because every named control used by the following calls is created
            // here.
            InitializeComponent();

            textBlockProductName.Text = Designer;
            Title = GetTitle();

            SetLogoImage();
            SetDescription();
            SetLicenseAcceptText();
            // Gives each of the four database buttons its image from StiSetupImages.
            DoScaling();

            // Runs last so its texts replace the markup defaults. For English only three texts are
            // set, and the rest keep their markup values.
            Localize();
        }

        private void Localize()
        {
            // German is tested before Russian, so if both flags were true the German texts would
            // win.
            if (Locale.IsDe)
            {
                labelButtonCancel.Text = "ABBRECHEN";
                labelButtonClose.Text = "SCHLIEßEN";
                labelButtonInstall.Text = "INSTALLIEREN";
                labelButtonServerNext.Text = "Starten".ToUpperInvariant();
                labelButtonRun.Text = "AUSFÜHREN";
                labelButtonUnInstall.Text = "LÖSCHEN";
                labelCheckBoxLaunch.Text = $"Starten {Designer}";
                textShowLog.Text = "PROTOKOLL";
                buttonServerDbMsSqlConfigureConnection.Content = "Verbindung einstellen";
                labelButtonServerBack.Text = "Vorheriger".ToUpperInvariant();
                labelServerDatabase.Text = "Bitte, wählen Sie Ihren Datenbank-Typen aus.";
                labelSqlCEInfo.Text = "Wir empfehlen SQL Ce nur für Bewerten der Software zu verwenden.";
            }
            else if (Locale.IsRu)
            {
                labelButtonCancel.Text = "ОТМЕНА";
                labelButtonClose.Text = "ЗАКРЫТЬ";
                labelButtonInstall.Text = "УСТАНОВИТЬ";
                labelButtonServerNext.Text = "НАЧАТЬ";
                labelButtonRun.Text = "ЗАПУСТИТЬ";
                labelButtonUnInstall.Text = "УДАЛИТЬ";
                labelCheckBoxLaunch.Text = $"Запустить {Designer}";
                textShowLog.Text = "Журнал";
                buttonServerDbMsSqlConfigureConnection.Content = "Настроить соединение";
                labelButtonServerBack.Text = "ПРЕДЫДУЩИЙ";
                labelServerDatabase.Text = "Выберите тип базы данных";
                labelSqlCEInfo.Text = "Мы рекомендуем использовать SQL CE только для оценки продукта.";
            }
            else
            {
                labelCheckBoxLaunch.Text = $"Launch {Designer}";
                labelServerDatabase.Text = "Please select your type of database";
                labelSqlCEInfo.Text = "We recommend using SQL CE only for product evaluation.";
            }
        }
        private void DoScaling()
        {
            iconPresenterButtonServerDbMsSql.Content = StiSetupImages.Database.MsSql().ToImage();
            iconPresenterButtonServerDbPostgreSql.Content = StiSetupImages.Database.PostgreSql().ToImage();
            iconPresenterButtonServerDbMySql.Content = StiSetupImages.Database.MySql().ToImage();
            iconPresenterButtonServerDbSqlCe.Content = StiSetupImages.Database.SqlCe().ToImage();
        }
        /// <summary>
        /// Yes/No prompt shared by the cancel button and the window closing handler. Both callers
        /// act only on Yes.
        /// </summary>
        private MessageBoxResult ShowCancelDialog()
        {
            return StiMessageBox.Show(this, GetCancelDialogMessage(), GetTitle(), MessageBoxButton.YesNo);
        }
        private static string GetCancelDialogMessage()
        {
            if (Locale.IsDe)
                return "Möchten Sie wirklich die Installation abbrechen?";

            if (Locale.IsRu)
                return "Вы действительно хотите отменить процесс установки?";

            return "Do you really want to cancel installation process?";
        }

        /// <summary>
        /// Resets the idle layout. Run, Install with its license line, and Uninstall follow
        /// Setup.CanRepair, CanInstall and CanUnInstall. Every server wizard control, the error
        /// text, Cancel, the launch checkbox and the log link are collapsed. The wizard handlers
        /// call it after each step, so it also redraws the window after those steps.
        /// </summary>
        private void SetInitialMode()
        {
            buttonRun.Visibility = To(Setup.CanRepair);
            buttonServerBack.Visibility = To(false);
            buttonInstall.Visibility = To(Setup.CanInstall);
            buttonServerNext.Visibility = To(false);
            labelServerDatabase.Visibility = To(false);
            panelServerDatabases.Visibility = To(false);
            labelAcceptLicense.Visibility = To(Setup.CanInstall);
            panelServer.Visibility = To(false);
            labelSqlCEInfo.Visibility = To(false);
            textErrorStatus.Visibility = To(false);
            buttonUnInstall.Visibility = To(Setup.CanUnInstall);
            buttonCancel.Visibility = To(false);
            checkBoxLaunch.Visibility = To(false);
            textShowLog.Visibility = To(false);
            errorPanel.Visibility = To(false);
            CheckServerIIS();
        }

        /// <summary>
        /// Shows only the exception message, as plain red text without a link to the log.
        /// </summary>
        private void SetErrorMode(Exception e)
        {
            SetErrorMode(e.Message, false);
        }

        private void SetErrorMode(string str, bool showHyperlink)
        {
            // After a confirmed cancel the panel stays collapsed, although the text below is still
            // filled in.
            errorPanel.Visibility = To(!isCancel);
            // Clearing first makes a new error replace the previous one instead of being appended
            // to it.
            textErrorStatus.Inlines.Clear();
            if (showHyperlink)
            {
                var hyperLink = new Hyperlink(new Run(str)) { Foreground = System.Windows.Media.Brushes.Red };
                hyperLink.Click += TextErrorStatusHyperlink_Click;
                textErrorStatus.Inlines.Add(hyperLink);
            }
            else
            {
                textErrorStatus.Inlines.Add(new Run(str) { Foreground = System.Windows.Media.Brushes.Red });
            }

            // The error layout reuses the finish layout, with Close shown and the launch checkbox
            // only after an install, and then keeps Run hidden.
            SetFinishMode();
            buttonRun.Visibility = To(false);
        }

        /// <summary>
        /// While the setup runs, Cancel is the only action button. Close is hidden, so the window
        /// can only be left through the closing path, which asks for confirmation while the setup
        /// is running.
        /// </summary>
        private void SetRunningMode()
        {
            buttonRun.Visibility = To(false);
            checkBoxLaunch.Visibility = To(false);
            labelAcceptLicense.Visibility = To(false);
            buttonInstall.Visibility = To(false);
            buttonUnInstall.Visibility = To(false);
            buttonClose.Visibility = To(false);
            buttonCancel.Visibility = To(true);
        }

        private void SetFinishMode()
        {
            buttonClose.Visibility = To(true);
            buttonCancel.Visibility = To(false);
            checkBoxLaunch.Visibility = To(false);
            buttonRun.Visibility = To(false);
            // The net effect of the two visibility assignments is that the checkbox shows only
            // after an install. It is enabled and pre-checked only when the installed executable
            // exists, so a successful install defaults to launching the application.
            checkBoxLaunch.Visibility = To(isInstalling);
            checkBoxLaunch.IsEnabled = AllowRun;
            checkBoxLaunch.IsChecked = AllowRun;
            if (isInstalling) labelButtonClose.Text = GetFinishButtonMessage();
        }
        private static string GetFinishButtonMessage()
        {
            if (Locale.IsDe)
                return "BEENDEN";

            if (Locale.IsRu)
                return "ГОТОВО";

            return "FINISH";
        }
        /// <summary>
        /// Uses Collapsed rather than Hidden, so controls that are turned off also give up their
        /// layout space.
        /// </summary>
        private Visibility To(bool visible)
        {
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Passed to ProductSetup as its InUiThread callback. On the UI thread the action runs at
        /// once; from any other thread it is queued with BeginInvoke at Normal priority, and the
        /// caller does not wait for it.
        /// </summary>
        public void InUiThread(Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, action);
            }
        }
        /// <summary>
        /// Only exceptions thrown by StartInstall itself are caught here. The outcome of the
        /// installation arrives later through the SetupComplete callback.
        /// </summary>
        private void Install()
        {
            try
            {
                Setup.StartInstall();
            }
            catch (Exception e)
            {
                SetErrorMode(e);
            }
        }

        /// <summary>
        /// Evaluated on every read: true only when the file at the application path for the setup's
        /// version exists at that moment.
        /// </summary>
        private bool AllowRun => System.IO.File.Exists(MsiPath.GetAppPath(Setup.StimulsoftAppVersion));

        /// <summary>
        /// Loads Resources/Designer.png by a relative URI. The BeginInit/EndInit pair is required
        /// for BitmapImage to apply UriSource.
        /// </summary>
        private void SetLogoImage()
        {
            var logoImage = "Designer";

            var src = new BitmapImage();
            src.BeginInit();
            src.UriSource = new Uri("Resources/" + logoImage + ".png", UriKind.Relative);
            src.EndInit();

            imageLogo.Source = src;
        }

        private static string GetTitle()
        {
            if (Locale.IsDe)
                return $"{Designer} Installation";

            if (Locale.IsRu)
                return $"{Designer} установка";

            return $"{Designer} Setup";
        }

        /// <summary>
        /// Builds the description from two localized parts separated by a LineBreak.
        /// </summary>
        private void SetDescription()
        {
            labelDescription.Inlines.Clear();
            labelDescription.Inlines.Add(GetDescriptionMessage1());
            labelDescription.Inlines.Add(new LineBreak());
            labelDescription.Inlines.Add(GetDescriptionMessage2());
        }

        private static string GetDescriptionMessage1()
        {
            if (Locale.IsDe)
                return "Erstellen Sie die Berichte und implementieren Sie die Analytik ";

            if (Locale.IsRu)
                return "Создавайте отчеты и внедряйте аналитику ";

            return "Connect your data and edit layout for ";
        }

        private static string GetDescriptionMessage2()
        {
            if (Locale.IsDe)
                return $"in Ihre Applikationen";

            if (Locale.IsRu)
                return $"в ваши приложения";

            return $"reports and analytics";
        }

        /// <summary>
        /// For locales other than Russian it returns at once, leaving the license line from markup.
        /// Otherwise it replaces the text with a Russian sentence followed by a link that opens
        /// LicenseWindow, and shrinks the font to 10.5.
        /// </summary>
        private void SetLicenseAcceptText()
        {
            if (!Locale.IsRu) return;

            var hyperLink = new Hyperlink(new Run(Locale.IsDe ? " Lizenzvereinbarung" : "лицензионным соглашением"));
            hyperLink.Click += LicenseHyperlink_Click;

            labelAcceptLicense.Inlines.Clear();
            labelAcceptLicense.Inlines.Add(Locale.IsDe ? "Durch Klicken auf 'INSTALLIEREN', stimmen Sie der " : "Нажимая кнопку 'УСТАНОВИТЬ', вы соглашаетесь с ");
            labelAcceptLicense.Inlines.Add(hyperLink);
            labelAcceptLicense.FontSize = 10.5;
        }

        private void CheckServerIIS()
        {
        }

        private static string GetServerIISMessage()
        {
            if (Locale.IsDe)
                return $"Installieren Sie Internet Information Services 5.0 oder höher.";

            if (Locale.IsRu)
                return "Вам необходимо установить Internet Information Services 5.0 или выше.";

            return "You need Internet Information Services 5.0 or above.";
        }

        /// <summary>
        /// Reads the IIS version from HKLM\Software\Microsoft\InetStp. A missing key, or either
        /// value missing (defaulting to -1), yields 0.0. For example, MajorVersion 10 and
        /// MinorVersion 0 return 10.0.
        /// </summary>
        public Version GetIisVersion()
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\InetStp", false))
            {
                if (key != null)
                {
                    var majorVersion = (int)key.GetValue("MajorVersion", -1);
                    var minorVersion = (int)key.GetValue("MinorVersion", -1);

                    if (majorVersion != -1 && minorVersion != -1)
                        return new Version(majorVersion, minorVersion);

                    return new Version(0, 0);
                }

                return new Version(0, 0);
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Builds the setup object once the window has loaded. Any exception during construction or
        /// layout setup shows the error layout instead.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Setup = new ProductSetup(App.MsiFile, true)
                {
                    InUiThread = InUiThread
                };
                Setup.SetupComplete += () =>
                {
                    // A null status or "success" in any letter case counts as success. For
                    // example, "SUCCESS" lowercases to "success" and leads to the finish layout,
                    // while any other text is shown as a red link to the log.
                    if (Setup.ErrorStatus != null && Setup.ErrorStatus.ToLowerInvariant() != "success")
                    {
                        SetErrorMode(Setup.ErrorStatus, true);
                    }
                    else
                    {
                        // IsFinished is set before the finish layout so that bindings on the
                        // DataContext see the finished state.
                        Setup.IsFinished = true;
                        SetFinishMode();
                    }
                };
                DataContext = Setup;
                SetInitialMode();
                // Run may be visible because repair is possible and still be disabled when the
                // installed executable is absent.
                buttonRun.IsEnabled = AllowRun;
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }

        /// <summary>
        /// Closing while the setup runs asks for confirmation. Yes marks the cancel and lets the
        /// window close; No sets e.Cancel and keeps the window open. When nothing is running, the
        /// window closes without a prompt.
        /// </summary>
        private void This_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (Setup.IsRunning)
                {
                    if (ShowCancelDialog() == MessageBoxResult.Yes)
                    {
                        isCancel = true;
                        Setup.CancelRequested = true;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }
        /// <summary>
        /// Reverts any maximize straight back to Normal, so the window keeps its designed size.
        /// </summary>
        private void This_StateChanged(object sender, System.EventArgs e)
        {
            if (WindowState == WindowState.Maximized)
                WindowState = WindowState.Normal;
        }
        /// <summary>
        /// Escape goes through Close, so during a running setup it still passes through the cancel
        /// confirmation in This_Closing.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
        /// <summary>
        /// Back returns to Settings, so the next click on Next saves the configuration and moves to
        /// Install.
        /// </summary>
        private void ButtonServerBack_Click(object sender, RoutedEventArgs e)
        {
            serverInstallationSteps = StiServerInstallationSteps.Settings;
            SetInitialMode();
        }
        private void ButtonServerNext_Click(object sender, RoutedEventArgs e)
        {
            // After the first click the button label changes from its start text (for example
            // STARTEN in German) to Next.
            if (Locale.IsDe)
                labelButtonServerNext.Text = "Nächster".ToUpperInvariant();

            else if (Locale.IsRu)
                labelButtonServerNext.Text = "ДАЛЕЕ";

            else
                labelButtonServerNext.Text = "NEXT";

            switch (serverInstallationSteps)
            {
                // The enum's default value is the step before Settings. The first click loads the
                // config file and, if loading succeeds, checks the button for the stored database
                // type. Setting IsChecked raises that button's Checked handler, which unchecks the
                // other three and stores the type again.
                case default(StiServerInstallationSteps):
                {
                    serverInstallationSteps = StiServerInstallationSteps.Settings;
                    if (StiServerConfigFromFileLoader.Load())
                    {
                        switch (StiServerConfigFromFileLoader.DatabaseType)
                        {
                            case PriviVelType.PostgreSql:
                                buttonServerDbPostgreSql.IsChecked = true;
                                break;
                            case PriviVelType.SqlCe:
                                buttonServerDbSqlCe.IsChecked = true;
                                break;
                            case PriviVelType.MsSql:
                                buttonServerDbMsSql.IsChecked = true;
                                break;
                            case PriviVelType.MySql:
                                buttonServerDbMySql.IsChecked = true;
                                break;
                        }
                    }

                    break;
                }
                // Any later step writes the current configuration through the loader and moves to
                // Install.
                default:
                {
                    serverInstallationSteps = StiServerInstallationSteps.Install;
                    StiServerConfigFromFileLoader.Save();
                    break;
                }
            }

            // Redraws the layout after the step change.
            SetInitialMode();
        }
        private void ButtonInstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clears any earlier cancel request before starting. isInstalling is set before
                // the setup starts so that the finish layout later shows the launch checkbox.
                Setup.CancelRequested = false;
                isInstalling = true;
                SetRunningMode();
                Install();
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }
        private void ButtonUninstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                isUninstallProcess = true;
                SetRunningMode();
                Setup.CancelRequested = false;
                // Uninstall is started with a null argument. Completion is reported through the
                // same SetupComplete callback as an install.
                Setup.StartUninstall(null);
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }
        /// <summary>
        /// Only requests a cancel after a Yes. The setup decides when to stop, and its completion
        /// still arrives through SetupComplete.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ShowCancelDialog() == MessageBoxResult.Yes)
                {
                    isCancel = true;
                    Setup.CancelRequested = true;
                }
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }
        /// <summary>
        /// Launches the application only if the checkbox is ticked, the executable exists and no
        /// uninstall ran, and then closes. The button is disabled during the launch and re-enabled
        /// in the finally block.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (checkBoxLaunch.IsChecked.GetValueOrDefault())
                {
                    buttonClose.IsEnabled = false;
                    var appPath = MsiPath.GetAppPath(Setup.StimulsoftAppVersion);

                    if (System.IO.File.Exists(appPath) && !isUninstallProcess)
                        Process.Start(appPath);
                }

                Close();
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
            finally
            {
                buttonClose.IsEnabled = true;
            }
        }
        /// <summary>
        /// Launches the installed application if its file exists, and closes the window either way.
        /// Exceptions from the launch keep the window open in the error layout.
        /// </summary>
        private void ButtonRun_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                buttonRun.IsEnabled = false;
                var appPath = MsiPath.GetAppPath(Setup.StimulsoftAppVersion);
                if (System.IO.File.Exists(appPath)) Process.Start(appPath);
                Close();
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
            finally
            {
                buttonRun.IsEnabled = true;
            }
        }
        /// <summary>
        /// Hands the log file path to Process.Start. Any failure replaces the window content with
        /// the error layout.
        /// </summary>
        private void TextErrorStatusHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(Setup.LogFile);
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }
        /// <summary>
        /// The log link below the buttons opens the same log file as the error hyperlink.
        /// </summary>
        private void ShowLog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process.Start(Setup.LogFile);
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }

        /// <summary>
        /// Shows the license modally, owned by this window.
        /// </summary>
        private void LicenseHyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                new LicenseWindow{ Owner = this }.ShowDialog();
            }
            catch (Exception exception)
            {
                SetErrorMode(exception);
            }
        }
        /// <summary>
        /// The four Checked handlers give the database buttons radio-button behaviour. Each one
        /// stores its type in the loader and unchecks the other three. The null guard returns when
        /// a Checked event arrives before InitializeComponent has assigned the named fields.
        /// </summary>
        private void ButtonServerDbMsSql_Checked(object sender, RoutedEventArgs e)
        {
            if (buttonServerDbMsSql == null)
                return;

            StiServerConfigFromFileLoader.DatabaseType = PriviVelType.MsSql;
            buttonServerDbSqlCe.IsChecked = false;
            buttonServerDbPostgreSql.IsChecked = false;
            buttonServerDbMySql.IsChecked = false;
        }
        private void ButtonServerDbPostgreSql_Checked(object sender, RoutedEventArgs e)
        {
            if (buttonServerDbMsSql == null)
                return;

            StiServerConfigFromFileLoader.DatabaseType = PriviVelType.PostgreSql;
            buttonServerDbSqlCe.IsChecked = false;
            buttonServerDbMsSql.IsChecked = false;
            buttonServerDbMySql.IsChecked = false;
        }
        private void ButtonServerDbMySql_Checked(object sender, RoutedEventArgs e)
        {
            if (buttonServerDbMySql == null)
                return;

            StiServerConfigFromFileLoader.DatabaseType = PriviVelType.MySql;
            buttonServerDbSqlCe.IsChecked = false;
            buttonServerDbPostgreSql.IsChecked = false;
            buttonServerDbMsSql.IsChecked = false;
        }
        private void ButtonServerDbSqlCe_Checked(object sender, RoutedEventArgs e)
        {
            if (buttonServerDbMsSql == null)
                return;

            StiServerConfigFromFileLoader.DatabaseType = PriviVelType.SqlCe;
            buttonServerDbPostgreSql.IsChecked = false;
            buttonServerDbMsSql.IsChecked = false;
            buttonServerDbMySql.IsChecked = false;
        }
        /// <summary>
        /// Builds the default SQL CE connection string for a .sdf file in a folder under the common
        /// application data directory.
        /// </summary>
        private string GetSqlCeConnectionString()
        {
            var folderApp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Stimulsoft-Server");
            return "Data Source = " + Path.Combine(folderApp, "stimulsoft-server.sdf") + "; Persist Security Info=False;";
        }
        /// <summary>
        /// Opens the connection editor for the selected database, preloaded with that database's
        /// stored string and a localized title. When no button is checked, the MySQL branch is
        /// used.
        /// </summary>
        private void ButtonServerDbMsSqlConfigureConnection_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiConnectionStringEditWindow(StiServerConfigFromFileLoader.DatabaseType) { Owner = this, };

            if (buttonServerDbSqlCe.IsChecked.GetValueOrDefault())
            {
                if (Locale.IsDe)
                    window.Title = "SQL CE - Verbindung";

                else if (Locale.IsRu)
                    window.Title = "SQL CE соединение";

                else
                    window.Title = "SQL CE Connection";

                // An empty stored SQL CE string means the default path is in use, so the editor
                // shows the default string.
                if (string.IsNullOrEmpty(StiServerConfigFromFileLoader.SqlCeConnectionString))
                    window.ConnectionString = GetSqlCeConnectionString();
                else
                    window.ConnectionString = StiServerConfigFromFileLoader.SqlCeConnectionString;
            }
            else if (buttonServerDbPostgreSql.IsChecked.GetValueOrDefault())
            {
                if (Locale.IsDe)
                    window.Title = "PostgreSQL - Verbindung";

                else if (Locale.IsRu)
                    window.Title = "PostgreSQL соединение";

                else
                    window.Title = "PostgreSQL Connection";

                window.ConnectionString = StiServerConfigFromFileLoader.PostgreSqlConnectionString;
            }
            else if (buttonServerDbMsSql.IsChecked.GetValueOrDefault())
            {
                if (Locale.IsDe)
                    window.Title = "MS SQL - Verbindung";

                else if (Locale.IsRu)
                    window.Title = "MS SQL соединение";

                else
                    window.Title = "MS SQL Connection";

                window.ConnectionString = StiServerConfigFromFileLoader.MsSqlConnectionString;
            }
            else
            {
                if (Locale.IsDe)
                    window.Title = "MySQL - Verbindung";

                else if (Locale.IsRu)
                    window.Title = "MySQL соединение";

                else
                    window.Title = "MySQL Connection";

                window.ConnectionString = StiServerConfigFromFileLoader.MySqlConnectionString;
            }

            // Saves only when the dialog returns true, into the string for the checked button. A
            // SQL CE string equal to the default is stored as empty, so it keeps following the
            // default path; any edited path is stored as typed.
            if (window.ShowDialog().GetValueOrDefault())
            {
                if (buttonServerDbSqlCe.IsChecked.GetValueOrDefault())
                {
                    StiServerConfigFromFileLoader.SqlCeConnectionString = window.ConnectionString == GetSqlCeConnectionString()
                        ? ""
                        : window.ConnectionString;
                }
                else if (buttonServerDbMsSql.IsChecked.GetValueOrDefault())
                {
                    StiServerConfigFromFileLoader.MsSqlConnectionString = window.ConnectionString;
                }
                else if (buttonServerDbPostgreSql.IsChecked.GetValueOrDefault())
                {
                    StiServerConfigFromFileLoader.PostgreSqlConnectionString = window.ConnectionString;
                }
                else
                {
                    StiServerConfigFromFileLoader.MySqlConnectionString = window.ConnectionString;
                }
            }
        }
        #endregion
    }
}
