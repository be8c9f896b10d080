/*
 * Hosts the form designer in a WPF window and connects it to a file menu, a start-screen wizard,
 * the signed-in account and the cloud services. The current document is whatever `formReadWriter`
 * points at. Opening, saving, sharing and exporting each create or replace that reader-writer and
 * then push the form into `formDesigner.Core` or pull it back out. Any switch of document goes
 * through `ChangeCurrentDocument`, which asks to save unsaved changes first. Designer callbacks
 * are async, so most event handlers queue their work through `FireAndForget` on the dispatcher and
 * show any exception in a dialog. Window size, position and locale are saved to settings as they
 * change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Stimulsoft.Accounts.Wpf;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Ribbon22;
using Stimulsoft.Designer.Forms.Helpers;
using Stimulsoft.Designer.Forms.SaveLoad;
using Stimulsoft.Designer.Forms.Settings;
using Stimulsoft.Designer.Forms.Startup;
using Stimulsoft.Form;
using Stimulsoft.Form.Designer;
using Stimulsoft.Form.Exceptions;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Items;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using Stimulsoft.Wizard.Wpf.Wizards;
using Window = System.Windows.Window;
using StiAccountMessageEventArgs = Stimulsoft.Base.Server.StiAccountMessageEventArgs;
using StiException = Stimulsoft.Form.Exceptions.StiException;

namespace Stimulsoft.Designer.Forms
{
    public partial class StiFormDesignerWindow 
        : Window, SaveLoad.IStiCloudFormChangeDescriptionProvider
    {
        /// <summary>
        /// Source and destination of the form being edited; it is replaced whenever a form is
        /// opened, or saved to a new place, and the save, export and close paths read
        /// `CurrentFormName` and `ShouldSuggestSavingIntoCloud` from it.
        /// </summary>
        private SaveLoad.IStiFormReadWriter formReadWriter;

        /// <summary>
        /// Start-screen wizard; it is only created once the designer reports that loading is done,
        /// so code that runs earlier must not touch it.
        /// </summary>
        private StiWizardStartScreenControl wizard;

        /// <summary>
        /// While true, closing the window skips the save prompt. It starts true, so a window with
        /// no form loaded closes at once. `SetNewForm` clears it after a form loads, and the close
        /// path sets it again just before the real `Close`.
        /// </summary>
        private bool closeWindowUnconditionally = true;

        /// <summary>
        /// Replaced by the internal constructor only after the parameterless constructor has run,
        /// so it must not be read during construction; it is first read in
        /// `FormDesigner_LoadingCompleted`.
        /// </summary>
        private readonly StiStartupOptions startupOptions = StiStartupOptions.Default;

        /// <summary>
        /// Settings are loaded before the locale is applied because the saved locale file name
        /// comes from them. The account is created before `InitializeFormDesignerControl` because
        /// that step reads the current user. `InitializeComponent` must run before any use of
        /// `formDesigner`, which the XAML creates.
        /// </summary>
        public StiFormDesignerWindow()
        {
            StiSettings.Load();
            SetLocalization(StiSettings.GetStr("Localization", "FileName"));

            InitializeAccount();
            StiWpfV3ThemeHelper.InitTheme(this);

            InitializeComponent();

            InitializeFormDesignerControl();
            InitializeWindowSizeAndPosition();

            StiOptions.Configuration.IsForm = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the whole window is built with the
        /// default options and the given options only take effect when loading completes.
        /// </summary>
        internal StiFormDesignerWindow(StiStartupOptions startupOptions) : this()
        {
            this.startupOptions = startupOptions;
        }

        /// <summary>
        /// Defaults to true when the setting is missing, so saving to the cloud asks for a
        /// description unless the user turned this off.
        /// </summary>
        public bool ShouldAskForChangeDescription => fileMenu.GetSettingsBool("Cloud", "RequestChangesWhenSavingToCloud", true);

        /// <summary>
        /// Shows a modal dialog owned by this window. A result other than true (cancel or close)
        /// gives false with a null description, and the caller is expected to stop the cloud save.
        /// </summary>
        public bool TryGetFormChangeDescription(out string changeDescription)
        {
            var dialog = new StiRequestChangesSavingCloudWindow(fileMenu)
            {
                Owner = this,
                Icon = Icon
            };

            if (dialog.ShowDialog() != true)
            {
                changeDescription = null;
                return false;
            }

            changeDescription = dialog.DescriptionText;
            return true;
        }


        #region Operations.

        /// <summary>
        /// Creates a new account object and checks its license; every later `CurrentAccount` access
        /// depends on this having run first.
        /// </summary>
        private void InitializeAccount()
        {
            StiAccountSettings.CurrentAccount = new Accounts.Wpf.StiAccountData();
            StiAccountSettings.CurrentAccount.CheckLicense();
        }

        /// <summary>
        /// Runs only when no user is signed in. If the modal authorization window closes and there
        /// is still no user, the designer window is closed as well.
        /// </summary>
        private void ShowAuthorizationWindowIfNeeded()
        {
            if (StiAccountSettings.CurrentAccount.User == null)
            {
                Window window = new Accounts.Wpf.Authorization.StiAuthorizationWindow();
                window.Owner = this;
                window.ShowDialog();

                if (StiAccountSettings.CurrentAccount.User == null)
                    Close();
            }
        }

        /// <summary>
        /// Passes the web view data folder, the locale data and the initial user to the designer
        /// core, then subscribes every designer callback this window handles. Only the WebView data
        /// folder is created here.
        /// </summary>
        private void InitializeFormDesignerControl()
        {
            formDesigner.PathToWebViewUserDataFolder = GetOrCreateStimulsoftDataFolder();

            formDesigner.Core.InitialLocalizationText = GetInitialLocalizationTextOrDefault();
            formDesigner.Core.AvailableLocales = GetAvailableLocales();
            formDesigner.Core.LocalizationTextRequested += FormDesigner_LocalizationTextRequested;
            formDesigner.Core.InitialUser = StiAccountSettings.CurrentAccount.User;

            formDesigner.Core.LocalFileOpenRequested += FormDesigner_LocalFileOpenRequested;
            formDesigner.Core.SaveButtonClicked += FormDesigner_SaveButtonClicked;
            formDesigner.Core.FileTabSelected += FormDesigner_FileTabSelected;
            formDesigner.Core.ShareButtonClicked += FormDesigner_ShareButtonClicked;
            formDesigner.Core.PublishButtonClicked += FormDesigner_PublishButtonClicked;
            formDesigner.Core.LocaleSelected += FormDesigner_LocaleSelected;
            formDesigner.Core.CloudButtonClicked += FormDesigner_CloudButtonClicked;
            formDesigner.Core.AccountButtonClicked += FormDesigner_AccountButtonClicked;
            formDesigner.Core.LogoutButtonClicked += FormDesigner_LogoutButtonClicked;
            formDesigner.Core.RenewSubscriptionButtonClicked += FormDesigner_RenewSubscriptionButtonClicked;
            formDesigner.Core.ExportButtonClicked += FormDesigner_ExportButtonClicked;
            formDesigner.Core.SavingToCloudInvoked += FormDesigner_SavingToCloudInvoked;
        }

        /// <summary>
        /// The settings hold a file name such as "de.xml". Its name without the extension ("de") is
        /// looked up again in the localizations folder, so a stored path only matters by its file
        /// name.
        /// </summary>
        private string GetInitialLocalizationTextOrDefault() => 
            GetLocalizationTextFromLocaleNameOrDefault(Path.GetFileNameWithoutExtension(StiSettings.GetStr("Localization", "FileName")));

        /// <summary>
        /// Any error while listing the folder gives an empty list. A single unreadable file, or a
        /// file whose description is empty, is skipped without stopping the scan. Files ending in
        /// ".ext.xml" are left out, so "de.xml" gives locale name "de" and "de.ext.xml" gives no
        /// entry.
        /// </summary>
        private IEnumerable<StiLocaleInfo> GetAvailableLocales()
        {
            var localizationDir = StiFolderHelper.GetLocalizationsFolder();
            IEnumerable<FileInfo> matchedFiles;

            try
            {
                matchedFiles = new DirectoryInfo(localizationDir)
                    .GetFiles("*.xml")
                    .Where(file => !file.FullName.EndsWith(".ext.xml"));
            }
            catch
            {
                return Enumerable.Empty<StiLocaleInfo>();
            }

            var availableLocales = new List<StiLocaleInfo>();

            foreach (var fileInfo in matchedFiles)
            {
                try
                {
                    StiLocalization.GetParam(fileInfo.FullName, out var localeDescription, out var cultureName, out var flagFileName);

                    if (string.IsNullOrEmpty(localeDescription))
                        continue;  

                    var localeName = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    availableLocales.Add(new StiLocaleInfo(localeName, localeDescription, cultureName, flagFileName));
                }
                catch
                {

                }
            }

            return availableLocales;
        }

        /// <summary>
        /// Builds the WebView2 user data folder under the local application data folder and creates
        /// it on the first run; later calls find it already there.
        /// </summary>
        private static string GetOrCreateStimulsoftDataFolder()
        {
            var stimulsoftAppData = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Stimulsoft",
                "WebView2");

            if (!Directory.Exists(stimulsoftAppData))
                Directory.CreateDirectory(stimulsoftAppData);

            return stimulsoftAppData;
        }

        /// <summary>
        /// A window saved as maximized opens maximized and keeps its default normal bounds. A
        /// negative saved size becomes NaN, which WPF treats as no explicit size, so a stored width
        /// of -1 leaves the width to layout.
        /// </summary>
        private void InitializeWindowSizeAndPosition()
        {
            WindowState = StiSettingsManager.Settings.IsMaximized ? WindowState.Maximized : WindowState.Normal;

            if (WindowState == WindowState.Normal)
            {
                Left = StiSettingsManager.Settings.WindowLeft;
                Top = StiSettingsManager.Settings.WindowTop;
                var width = StiSettingsManager.Settings.WindowWidth;
                var height = StiSettingsManager.Settings.WindowHeight;
                Width = width >= 0 ? width : double.NaN;
                Height = height >= 0 ? height : double.NaN;
            }
        }

        /// <summary>
        /// When the launch file cannot be read, a blank form is loaded instead. `SetNewForm`
        /// already handles a report with no form itself, so this catch gets any other failure.
        /// </summary>
        private async Task SetInitialForm()
        {
            if (startupOptions.FileToOpenOnLaunch != null)
            {
                formDesigner.Visibility = Visibility.Visible;

                var formReadWriter = GetFormReadWriterFromStartupOption(startupOptions.FileToOpenOnLaunch);
                try
                {
                    await SetNewForm(formReadWriter);
                }
                catch
                {
                    await SetNewForm(new SaveLoad.StiNewBlankFormReadWriter());
                }
            }
            else
            {
                await SetNewForm(new SaveLoad.StiNewBlankFormReadWriter());
            }
        }

        /// <summary>
        /// An argument starting with "-cloudreport=" is treated as a cloud item key. Everything
        /// after the prefix is the key, so "-cloudreport=abc" opens cloud key "abc". Any other
        /// value is treated as a local path to open.
        /// </summary>
        private SaveLoad.IStiFormReadWriter GetFormReadWriterFromStartupOption(string fileToOpenOnLaunch)
        {
            SaveLoad.IStiFormReadWriter formReadWriter;

            if (fileToOpenOnLaunch.StartsWith("-cloudreport="))
            {
                var cloudFormKey = fileToOpenOnLaunch.Substring("-cloudreport=".Length);
                formReadWriter = new SaveLoad.StiCloudFormReadWriter(cloudFormKey, this);
            }
            else
            {
                var filePath = fileToOpenOnLaunch;
                formReadWriter = new SaveLoad.StiLocalFormReadWriter(filePath, true);
            }

            return formReadWriter;
        }

        /// <summary>
        /// The wizard joins the visual tree only here. The wizard handlers later remove it from
        /// `MainGrid` once a document is chosen.
        /// </summary>
        private void SetStartScreenInitialState()
        {
            if (startupOptions.ShowStartScreen)
            {
                MainGrid.Children.Add(wizard);
                wizard.Visibility = Visibility.Visible;

                formDesigner.Visibility = Visibility.Collapsed;
                fileMenu.Visibility = Visibility.Collapsed;
            }
            else
            {
                formDesigner.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The designer and the file menu are never visible together; these two methods switch
        /// between them.
        /// </summary>
        private void ShowFileMenu()
        {
            formDesigner.Visibility = Visibility.Collapsed;
            fileMenu.Visibility = Visibility.Visible;
        }

        private void HideFileMenu()
        {
            fileMenu.Visibility = Visibility.Collapsed;
            formDesigner.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Queues the work on the dispatcher and returns at once, so UI event handlers can start
        /// async work without awaiting it. Any exception, including one thrown after an await, is
        /// shown in an error dialog owned by this window instead of being lost.
        /// </summary>
        private void FireAndForget(Func<Task> action)
        {
            Dispatcher.InvokeAsync(async () =>
            {
                try
                {
                    await action();
                }
                catch (Exception e)
                {
                    StiWpfExceptionProvider.Show(e, this);
                }
            });
        }

        /// <summary>
        /// Gives false when the reader-writer offers no report command line, when Designer.exe is
        /// not next to the running executable, or when starting it throws. Disposing the `Process`
        /// object does not end the started process.
        /// </summary>
        private static bool TryLaunchReportDesigner(IStiFormReadWriter reportReadWriter)
        {
            var reportToLaunchInDesignerCommandLineArgs = reportReadWriter.GetReportCommandLineParameterOrDefault();
            if (reportToLaunchInDesignerCommandLineArgs == null)
                return false;

            var designerPath = Path.Combine(StiFolderHelper.GetRunningExecutableFolder(), "Designer.exe");
            if (!File.Exists(designerPath))
                return false;

            try
            {
                using (var process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo(designerPath)
                    {
                        Arguments = reportToLaunchInDesignerCommandLineArgs,
                        UseShellExecute = true
                    };
                    process.Start();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        private IntPtr GetThisWindowHandle() => new WindowInteropHelper(this).Handle;

        /// <summary>
        /// A null or empty name gives null. A missing or unreadable "&lt;name&gt;.xml" in the
        /// localizations folder also gives null, which the designer treats as no text.
        /// </summary>
        private static string GetLocalizationTextFromLocaleNameOrDefault(string localeName)
        {
            if (string.IsNullOrEmpty(localeName))
                return null;

            try
            {
                var localizationsFolder = StiFolderHelper.GetLocalizationsFolder();
                var fullPathToLocaleFile = Path.Combine(localizationsFolder, $"{localeName}.xml");

                var localeText = File.ReadAllText(fullPathToLocaleFile);
                return localeText;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// An empty name clears the current localization and saves the empty name. Otherwise the
        /// name takes effect and is saved only when the file has a description, so an unknown file
        /// changes neither the UI language nor the settings.
        /// </summary>
        public static void SetLocalization(string localizationFile)
        {
            if (string.IsNullOrEmpty(localizationFile))
            {
                StiLocalization.Localization = string.Empty;

                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", string.Empty);
                StiSettings.Save();

                return;
            }

            var localizationDirectory = StiOptions.Localization.GetDirectory();

            // to avoid locale files outside the designer folder being loaded.
            localizationFile = Path.GetFileName(localizationFile);

            StiLocalization.GetParam(localizationFile, out var localeDescription, out var _, out _, localizationDirectory);

            if (!string.IsNullOrEmpty(localeDescription))
            {
                StiLocalization.Localization = localizationFile;

                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", localizationFile);
                StiSettings.Save();
            }
        }

        /// <summary>
        /// Reloads text only in the file menu; the designer gets its locale text through
        /// `FormDesigner_LocalizationTextRequested`.
        /// </summary>
        internal void LoadLocalizedText()
        {
            fileMenu.LoadLocalizedText();
        }

        /// <summary>
        /// Goes through `ChangeCurrentDocument`, so unsaved changes are offered for saving before
        /// the new form replaces the current one.
        /// </summary>
        private Task OpenForm(SaveLoad.IStiFormReadWriter newFormReadWriter)
        {
            return ChangeCurrentDocument(() => SetNewForm(
                newFormReadWriter: newFormReadWriter));
        }

        /// <summary>
        /// Sends the designer's current form to the current reader-writer. After a successful cloud
        /// save, the designer is given the key of the newest version so that later saves build on
        /// it. When a new, never-saved form reports that it was not written, the file menu opens on
        /// Save As.
        /// </summary>
        private async Task SaveCurrentForm()
        {
            var form = await formDesigner.Core.GetFormAsync();
            var isFormSaved = await formReadWriter.WriteFormAsync(form);

            if (isFormSaved)
            {
                await formDesigner.Core.FinishFormSavingAsync();
                
                if (formReadWriter is SaveLoad.StiCloudFormReadWriter cloudReadWriter)
                {
                    var latestVersionKey = await SaveLoad.StiCloudFormReadWriter.FetchKeyOfLatestVersion(cloudReadWriter.FormCloudItemKey);
                    await formDesigner.Core.UpdateVersionKeyAsync(latestVersionKey);
                }
            }
            else if (formReadWriter is SaveLoad.StiNewFormReadWriter)
            {
                ShowFileMenu();
                fileMenu.SelectSaveAsTab();
            }
        }

        /// <summary>
        /// A null form from the reader leaves the current document and `formReadWriter` unchanged.
        /// Only local files go into the recent list. Blank forms go through `SetNewFormAsync` and
        /// every other source through `SetFormAsync`. After a successful load, closing the window
        /// asks about unsaved changes again.
        /// </summary>
        private async Task SetNewForm(SaveLoad.IStiFormReadWriter newFormReadWriter)
        {
            try
            {
                var newForm = await newFormReadWriter.ReadFormOrDefaultAsync();
                if (newForm == null)
                    return;

                if (newFormReadWriter is SaveLoad.StiLocalFormReadWriter localReadWriter)
                    StiRecent.Current.AddLocalFile(localReadWriter.FilePath);

                if (newFormReadWriter is SaveLoad.StiNewBlankFormReadWriter)
                    await formDesigner.Core.SetNewFormAsync(newForm);
                else
                    await formDesigner.Core.SetFormAsync(newForm);

                formReadWriter = newFormReadWriter;
                closeWindowUnconditionally = false;
            }
            catch (StiFormNotFoundInReportException)
            {
                var launchedReportDesigner = TryLaunchReportDesigner(newFormReadWriter);
                if (!launchedReportDesigner)
                {
                    StiMessageBox.Show(
                        owner: this,
                        messageBoxText: "Selected Report does not contain Form",
                        caption: "Warning",
                        button: MessageBoxButton.OK,
                        icon: MessageBoxImage.Warning);
                    return;
                }

                closeWindowUnconditionally = true;
                Close();
            }
        }

        /// <summary>
        /// With no unsaved changes the action runs at once. On Yes, the designer is locked, the
        /// form is saved, and the action runs only if the save succeeded, still inside the lock. A
        /// failed or cancelled save therefore keeps the current document. `finally` unlocks the
        /// designer even when the save or the action throws.
        /// </summary>
        private async Task ChangeCurrentDocument(Func<Task> documentChangingAction)
        {
            var isFormChanged = await formDesigner.Core.GetIsFormChangedAsync();

            if (!isFormChanged)
            {
                await documentChangingAction();
                return;
            }

            var savePromptResult = PromptDocumentSaving(formReadWriter.CurrentFormName);

            switch (savePromptResult)
            {
                case StiSavePromptResult.Yes:
                    try
                    {
                        await formDesigner.Core.LockInteractionsAsync();
                        var form = await formDesigner.Core.GetFormAsync();
                        var isFormSaved = await formReadWriter.WriteFormAsync(form);

                        if (isFormSaved)
                        {
                            await formDesigner.Core.FinishFormSavingAsync();
                            await documentChangingAction();
                        }
                        break;
                    }
                    finally
                    {
                        await formDesigner.Core.UnlockInteractionsAsync();
                    }

                case StiSavePromptResult.No:
                    await documentChangingAction();
                    break;

                case StiSavePromptResult.Cancel:
                    break;

                default:
                    throw StiException.MissedSwitchCase(savePromptResult);
            }
        }

        /// <summary>
        /// The localized question has a placeholder for the document name. Any dialog result other
        /// than Yes, No or Cancel throws.
        /// </summary>
        private StiSavePromptResult PromptDocumentSaving(string documentName)
        {
            var questionText = string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), documentName);
            var dialogResult = StiMessageBox.Show(this, questionText, Title, MessageBoxButton.YesNoCancel, MessageBoxImage.None);

            switch (dialogResult)
            {
                case MessageBoxResult.Yes:
                    return StiSavePromptResult.Yes;
                case MessageBoxResult.No:
                    return StiSavePromptResult.No;
                case MessageBoxResult.Cancel:
                    return StiSavePromptResult.Cancel;
                default:
                    throw StiException.MissedSwitchCase(dialogResult);
            }
        }

        /// <summary>
        /// The form is serialized to JSON and loaded into a report, because the cloud save window
        /// takes a report. The designer is locked while that modal window is open. A cancelled
        /// dialog, or one that gives no item key, returns false and leaves `formReadWriter`
        /// unchanged.
        /// </summary>
        private async Task<bool> TrySaveCurrentFormToCloud()
        {
            var form = await formDesigner.Core.GetFormAsync();

            var report = new StiReport();
            report.LoadFromJson(form.SaveToString());

            var formName = Path.GetFileNameWithoutExtension(formReadWriter.CurrentFormName);

            var cloudSavingWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudSaveWindow(
                report: report,
                password: null,
                fileName: formName);

            bool? cloudSavingDialogResult;

            try
            {
                await formDesigner.Core.LockInteractionsAsync();
                cloudSavingDialogResult = cloudSavingWindow.ShowDialog(GetThisWindowHandle(), null, null);
            }
            finally
            {
                await formDesigner.Core.UnlockInteractionsAsync();
            }

            if (cloudSavingDialogResult != true || string.IsNullOrEmpty(cloudSavingWindow.ReportItemKey))
                return false;

            // Used as the name when the saved item cannot be fetched back from the cloud; in that
            // case the item is also left out of the recent list.
            var savedFormName = "Form.mrt";
            var formCloudItem = await StiUserInfo.Connection.Items.GetByKeyAsync(cloudSavingWindow.ReportItemKey);
            if (formCloudItem != null)
                savedFormName = formCloudItem.Name;

            formReadWriter = new SaveLoad.StiCloudFormReadWriter(
                reportKey: cloudSavingWindow.ReportItemKey,
                formChangeDescriptionProvider: this,
                formName: savedFormName);


            if (formCloudItem != null)
            {
                var fullPath = await StiRecent.Connector.GetFullPathAsync(cloudSavingWindow.ReportItemKey);
                StiRecent.Current.AddCloudFile(
                    name: savedFormName,
                    itemKey: cloudSavingWindow.ReportItemKey,
                    folderKey: formCloudItem.FolderKey,
                    fullPath: fullPath);
            }

            return true;
        }

        #endregion

        #region Wpf Event Handlers

        /// <summary>
        /// Authorization waits until the window is loaded, so the sign-in dialog can be owned by a
        /// visible window.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            ShowAuthorizationWindowIfNeeded();
        }

        /// <summary>
        /// Only sizes from the normal state are saved, so maximizing does not overwrite the size
        /// used when the window is restored.
        /// </summary>
        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WindowState == WindowState.Normal)
            {
                StiSettingsManager.Settings.WindowWidth = Width;
                StiSettingsManager.Settings.WindowHeight = Height;
            }
        }

        /// <summary>
        /// When maximized or minimized, `RestoreBounds` holds the normal position, so the saved
        /// position is always the one used when the window is restored.
        /// </summary>
        private void This_LocationChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Normal)
            {
                StiSettingsManager.Settings.WindowLeft = Left;
                StiSettingsManager.Settings.WindowTop = Top;
            }
            else
            {
                StiSettingsManager.Settings.WindowLeft = RestoreBounds.Left;
                StiSettingsManager.Settings.WindowTop = RestoreBounds.Top;
            }
        }

        /// <summary>
        /// Also saves the position again, because switching state changes which bounds
        /// `This_LocationChanged` reads.
        /// </summary>
        private void This_StateChanged(object sender, EventArgs e)
        {
            StiSettingsManager.Settings.IsMaximized = WindowState == WindowState.Maximized;
            This_LocationChanged(sender, e);
        }

        /// <summary>
        /// This handler is attached only after the wizard exists. Escape does nothing while the
        /// start screen is shown and otherwise returns from the file menu to the designer.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && wizard.Visibility != Visibility.Visible)
            {
                HideFileMenu();
            }
        }

        /// <summary>
        /// Every close is first cancelled, and the save prompt runs asynchronously. When the user
        /// does not cancel, the action sets the flag and calls `Close` again, and this handler then
        /// lets that second close through at once.
        /// </summary>
        private void This_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (closeWindowUnconditionally)
                return;

            e.Cancel = true;

            FireAndForget(async () =>
            {
                await ChangeCurrentDocument(() =>
                {
                    closeWindowUnconditionally = true;
                    Close();

                    return Task.CompletedTask;
                });
            });
        }

        #endregion

        #region FileMenu events handling

        private void FileMenu_ClosingRequested()
        {
            HideFileMenu();
        }

        /// <summary>
        /// A report made by the file menu's wizard is handled the same way as one from the
        /// start-screen wizard.
        /// </summary>
        private void FileMenu_NewReportCreatedByWizard(object sender, StiCreatedReportEventArgs e)
        {
            NewReportWizard_ReportChanged(sender, e);
        }

        /// <summary>
        /// A form that has never been saved keeps the menu open, because `SaveCurrentForm` then
        /// switches it to the Save As tab.
        /// </summary>
        private void FileMenu_SaveButtonClicked()
        {
            if (!(formReadWriter is SaveLoad.StiNewFormReadWriter))
                HideFileMenu();
            FireAndForget(SaveCurrentForm);
        }

        /// <summary>
        /// The file menu has already written the report to the cloud. This handler only marks the
        /// form as saved, points `formReadWriter` at the new cloud item and gives the designer its
        /// newest version key.
        /// </summary>
        private async void FileMenu_ReportSavedToCloud(object sender, StiReportSavedToCloudEventArgs e)
        {
            await formDesigner.Core.FinishFormSavingAsync();
            
            formReadWriter = new SaveLoad.StiCloudFormReadWriter(
                reportKey: e.ReportItemKey,
                formChangeDescriptionProvider: this,
                formName: e.ReportName);

            var latestVersionKey = await SaveLoad.StiCloudFormReadWriter.FetchKeyOfLatestVersion(e.ReportItemKey);
            await formDesigner.Core.UpdateVersionKeyAsync(latestVersionKey);

            HideFileMenu();
        }

        private void FileMenu_AboutButtonClicked()
        {
            HideFileMenu();

            Window window = new Report.WpfDesign.StiAboutWindow();
            window.Owner = this;
            window.ShowDialog();
        }

        private Window FileMenu_OwnerWindowRequested()
        {
            return this;
        }

        /// <summary>
        /// The extension is removed, so "Form.mrt" is shown as "Form".
        /// </summary>
        private string FileMenu_CurrentFormNameRequested() => Path.GetFileNameWithoutExtension(formReadWriter.CurrentFormName);

        private async Task FileMenu_OpenLocalFileOptionSelected(string pathToFile)
        {
            HideFileMenu();
            var newFormReadWriter = new StiLocalFormReadWriter(pathToFile, true);
            await OpenForm(newFormReadWriter);
        }

        /// <summary>
        /// Errors are shown here and turned into false, so the file menu learns that the cloud item
        /// was not opened.
        /// </summary>
        private async Task<bool> FileMenu_OpenCloudFileOptionSelected(string cloudItemKey)
        {
            try
            {
                HideFileMenu();
                var newFormReadWriter = new StiCloudFormReadWriter(cloudItemKey, this);
                await OpenForm(newFormReadWriter);
                return true;
            }
            catch (Exception exception)
            {
                StiWpfExceptionProvider.Show(exception, this);
                return false;
            }
        }

        /// <summary>
        /// The false flag marks the path as a folder to browse rather than a chosen file.
        /// </summary>
        private async Task FileMenu_BrowseLocalFilesOptionSelected(string initialBrowseDirectory)
        {
            HideFileMenu();
            var newFormReadWriter = new SaveLoad.StiLocalFormReadWriter(initialBrowseDirectory, false);
            await OpenForm(newFormReadWriter);
        }

        /// <summary>
        /// The new local reader-writer replaces the current one only if the write succeeds. A
        /// cancelled or failed Save As leaves the previous destination in place.
        /// </summary>
        private void FileMenu_ChooseLocalFileToSaveAsOptionSelected(string initialBrowseDirectory)
        {
            var newLocalReadWriter = new SaveLoad.StiLocalFormReadWriter(
                directoryToBrowse: initialBrowseDirectory,
                isFileSelectedToOpen: false,
                formName: formReadWriter.CurrentFormName);

            HideFileMenu();

            FireAndForget(async () =>
            {
                var form = await formDesigner.Core.GetFormAsync();
                var isReportSaved = await newLocalReadWriter.WriteFormAsync(form);

                if (isReportSaved)
                {
                    formReadWriter = newLocalReadWriter;
                    await formDesigner.Core.FinishFormSavingAsync();
                }
            });
        }

        /// <summary>
        /// Gives the designer's current form as bytes, for file menu actions that need the raw
        /// content.
        /// </summary>
        private async Task<byte[]> FileMenu_CurrentFormBytesRequested()
        {
            var form = await formDesigner.Core.GetFormAsync();
            return form.SaveToByteArray();
        }

        #endregion

        #region FormDesigner events handling

        private string FormDesigner_LocalizationTextRequested(string localeName) 
            => GetLocalizationTextFromLocaleNameOrDefault(localeName);

        /// <summary>
        /// The wizard is created and the account and key events are hooked here, so none of them
        /// exist before the designer has loaded. When a store key was given at launch, it goes to
        /// the wizard and no initial form is loaded. In every case the start screen is set up
        /// afterwards.
        /// </summary>
        private void FormDesigner_LoadingCompleted()
        {
            wizard = new StiWizardStartScreenControl(true, this);
            wizard.ReportChanged += NewReportWizard_ReportChanged;
            wizard.ReportPathChanged += NewReportWizard_ReportPathChanged;
            wizard.RecentFileChanged += NewReportWizard_RecentFileChanged;
            LoadLocalizedText();

            StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;
            StiAccountSettings.CurrentAccount.ShowNewNotifications += CurrentAccount_ShowNewNotifications;
            StiAccountSettings.CurrentAccount.ShowNewMessage += CurrentAccount_ShowNewMessage;

            KeyDown += This_KeyDown;

            FireAndForget(async () =>
            {
                if (startupOptions.StoreKeyOfFormToOpenOnLaunch != null)
                    wizard.StoreReportKey = startupOptions.StoreKeyOfFormToOpenOnLaunch;
                else
                    await SetInitialForm();
                SetStartScreenInitialState();
            });
        }

        /// <summary>
        /// Local files requested by the designer open through the same unsaved-changes check as the
        /// file menu.
        /// </summary>
        private void FormDesigner_LocalFileOpenRequested(string localFilePath)
        {
            var fileReadWriter = new SaveLoad.StiLocalFormReadWriter(localFilePath, true);
            FireAndForget(() => OpenForm(fileReadWriter));
        }

        private void FormDesigner_SaveButtonClicked()
        {
            FireAndForget(SaveCurrentForm);
        }

        private void FormDesigner_FileTabSelected()
        {
            ShowFileMenu();
            fileMenu.SelectOpenFileTab();
        }

        /// <summary>
        /// When an account exists, a failed activation, trial or product check ends the action
        /// before anything is serialized. If the share window saved the form to the cloud, that
        /// item becomes the current document, named "Form.mrt" when it cannot be fetched back.
        /// </summary>
        private void FormDesigner_ShareButtonClicked()
        {
            FireAndForget(async () =>
            {
                if (StiAccountSettings.CurrentAccount != null)
                {
                    if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(GetThisWindowHandle()))
                        return;

                    if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired())
                        return;

                    if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired())
                        return;
                }
                
                var form = await formDesigner.Core.GetFormAsync();
                var saveReportJson = form.SaveToString();

                var report = new StiReport();
                report.LoadFromJson(saveReportJson);

                string formCloudKey = null;
                if (formReadWriter is SaveLoad.StiCloudFormReadWriter cloudFormReader)
                    formCloudKey = cloudFormReader.FormCloudItemKey;

                var shareWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudShareWindow(report, formCloudKey);
                shareWindow.ShowDialog(GetThisWindowHandle());

                if (shareWindow.IsReportSaveCloud && !string.IsNullOrEmpty(shareWindow.ReportItemKey))
                {
                    var savedFormName = "Form.mrt";
                    var formCloudItem = await StiUserInfo.Connection.Items.GetByKeyAsync(shareWindow.ReportItemKey);
                    if (formCloudItem != null)
                        savedFormName = formCloudItem.Name;

                    formReadWriter = new StiCloudFormReadWriter(shareWindow.ReportItemKey, this, savedFormName);

                    var fullPath = await StiRecent.Connector.GetFullPathAsync(shareWindow.ReportItemKey);
                    if (formCloudItem != null)
                        StiRecent.Current.AddCloudFile(savedFormName, shareWindow.ReportItemKey, formCloudItem.FolderKey, fullPath);
                }
            });
        }

        /// <summary>
        /// A blank report name is replaced with "Form" so the publish window has a name to show.
        /// Nothing happens when the account cannot supply a publish window.
        /// </summary>
        private void FormDesigner_PublishButtonClicked()
        {
            FireAndForget(async () =>
            {
                var form = await formDesigner.Core.GetFormAsync();
                var saveReportJson = form.SaveToString();

                var report = new StiReport();
                report.LoadFromJson(saveReportJson);
                if (string.IsNullOrWhiteSpace(report.ReportName))
                    report.ReportName = "Form";

                var publishWindow = StiAccountSettings.CurrentAccount?.AccountCreater?.GetPublishWindow(report) as Window;
                if (publishWindow == null)
                    return;

                publishWindow.Owner = this;
                publishWindow.ShowDialog();
            });
        }

        /// <summary>
        /// The designer gives the culture's display name. Each culture whose display name matches
        /// is passed to `SetLocalization` as "&lt;culture name&gt;.xml", and that file must exist
        /// with a description for the change to take effect.
        /// </summary>
        private void FormDesigner_LocaleSelected(string newLocaleName)
        {
            foreach (var culture in System.Globalization.CultureInfo.GetCultures(
                System.Globalization.CultureTypes.AllCultures))
            {
                if (culture.DisplayName == newLocaleName)
                    SetLocalization(culture.Name + ".xml");

                LoadLocalizedText();
            }
        }

        /// <summary>
        /// The interface language in the query is "ru" when the localization is Russian and "en"
        /// otherwise, and the current session and user keys are added to the query.
        /// </summary>
        private void FormDesigner_CloudButtonClicked()
        {
            var url = "https://cloud.stimulsoft.com//main.aspx"; // do not use "embedded"
            var gui = StiLocalization.IsRussian ? "ru" : "en";
            var sessionKey = StiAccountSettings.CurrentAccount.User.SessionKey;
            var userKey = StiAccountSettings.CurrentAccount.User.UserKey;

            StiProcess.Start(url + $"?_loc={gui}&_sessionkey={sessionKey}&_userkey={userKey}");
        }

        private void FormDesigner_AccountButtonClicked()
        {
            ShowFileMenu();
            fileMenu.SelectAccountTab();
        }

        /// <summary>
        /// The signed-out user is asked to sign in again on a later dispatcher turn. If they don't,
        /// `ShowAuthorizationWindowIfNeeded` closes the window.
        /// </summary>
        private void FormDesigner_LogoutButtonClicked()
        {
            StiAccountSettings.CurrentAccount.Logout();
            FireAndForget(() =>
            {
                ShowAuthorizationWindowIfNeeded();
                return Task.CompletedTask;
            });
        }

        private void FormDesigner_RenewSubscriptionButtonClicked()
        {
            var renewUrl = "https://www.stimulsoft.com/en/online-store#embedded/forms/ultimate";

            try
            {
                using (var process = new Process())
                {
                    process.StartInfo = new ProcessStartInfo(renewUrl) {UseShellExecute = true};
                    process.Start();
                }
            }
            catch
            {
                // Could fail if there is no browser to open on this machine.
            }
        }

        /// <summary>
        /// When the reader-writer no longer suggests the cloud, export starts with a null form. A
        /// form that is not in the cloud gets one offer to save it there. If the user declines or
        /// the save fails, the offer is turned off for this reader-writer and export starts with a
        /// null form. Otherwise the form is read back from the cloud and passed to the export.
        /// </summary>
        private void FormDesigner_ExportButtonClicked()
        {
            FireAndForget(async () =>
            {
                if (!formReadWriter.ShouldSuggestSavingIntoCloud)
                {
                    await formDesigner.Core.StartPdfExportAsync(form: null);
                    return;
                }

                if (!(formReadWriter is StiCloudFormReadWriter))
                {
                    var shouldSaveToCloud = StiMessageBox.Show(this,
                        messageBoxText: "Would you like to save the Form to Stimulsoft Cloud?",
                        caption: StiLocalization.Get("Buttons", "Export"),
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Information) == MessageBoxResult.Yes;

                    if (shouldSaveToCloud)
                        shouldSaveToCloud = await TrySaveCurrentFormToCloud();

                    if (!shouldSaveToCloud)
                    {
                        formReadWriter.DontFurtherSuggestSavingIntoCloud();
                        await formDesigner.Core.StartPdfExportAsync(form: null);
                        return;
                    }
                }

                var form = await formReadWriter.ReadFormOrDefaultAsync();
                await formDesigner.Core.StartPdfExportAsync(form);
            });
        }

        /// <summary>
        /// The designer is always resumed. It gets the form read back from the cloud after a
        /// successful save, or null when the save was declined or failed.
        /// </summary>
        private void FormDesigner_SavingToCloudInvoked()
        {
            if (formReadWriter is StiCloudFormReadWriter)
            {
                // No need to ask for Cloud Saving when we already save into the cloud.
                return;
            }

            FireAndForget(async () =>
            {
                var savedToCloud = await TrySaveCurrentFormToCloud();
                StiForm form = null;
                
                if (savedToCloud)
                    form = await formReadWriter.ReadFormOrDefaultAsync();
                
                await formDesigner.Core.ContinueAfterSavingFormToCloudAsync(form);
            });
        }

        #endregion

        #region NewReportWizard event handling

        /// <summary>
        /// The wizard arguments are checked in a fixed order: blank form, new dashboard, new
        /// report, cloud key, store key. A store item that is not a report, and any other case,
        /// falls back to a blank form.
        /// </summary>
        private void NewReportWizard_ReportChanged(object sender, StiCreatedReportEventArgs args)
        {
            SaveLoad.IStiFormReadWriter newFormReadWriter = null;

            if (args.IsNewForm)
                newFormReadWriter = new SaveLoad.StiNewBlankFormReadWriter();
            else if (args.IsNewDashboard)
                newFormReadWriter = SaveLoad.StiReportWithoutFormReadWriter.NewDashboard();
            else if (args.IsNewReport)
                newFormReadWriter = SaveLoad.StiReportWithoutFormReadWriter.NewReport();
            else if (!string.IsNullOrWhiteSpace(args.CloudReportKey))
                newFormReadWriter = new SaveLoad.StiCloudFormReadWriter(args.CloudReportKey, this);
            else if (!string.IsNullOrWhiteSpace(args.StoreReportKey))
            {
                var report = args.Report as StiReport;
                if (report != null)
                    newFormReadWriter = new SaveLoad.StiNewFormFromReportStoreReadWriter(
                        json: report.SaveToJsonString(),
                        reportKey: args.StoreReportKey,
                        formName: report.ReportName);
                else
                    newFormReadWriter = new SaveLoad.StiNewBlankFormReadWriter();
            }
            else
                newFormReadWriter = new SaveLoad.StiNewBlankFormReadWriter();

            // After the document change, the wizard is hidden and taken out of the grid, and the
            // designer is shown.
            FireAndForget(async () =>
            {
                await OpenForm(newFormReadWriter);
                wizard.Visibility = Visibility.Collapsed;
                formDesigner.Visibility = Visibility.Visible;
                fileMenu.Visibility = Visibility.Collapsed;
                MainGrid.Children.Remove(wizard);
            });
        }

        /// <summary>
        /// Opens the path the wizard now holds as a chosen local file, then removes the start
        /// screen the same way as `NewReportWizard_ReportChanged`.
        /// </summary>
        private void NewReportWizard_ReportPathChanged(object sender, EventArgs e)
        {
            FireAndForget(async () =>
            {
                var localFormReadWriter = new SaveLoad.StiLocalFormReadWriter(wizard.ReportPath, true);

                await OpenForm(localFormReadWriter);
                wizard.Visibility = Visibility.Collapsed;
                formDesigner.Visibility = Visibility.Visible;
                fileMenu.Visibility = Visibility.Collapsed;
                MainGrid.Children.Remove(wizard);
            });
        }

        /// <summary>
        /// The recent entry is cast to `StiRecentFile`. A cloud entry opens by its key and a local
        /// one by its path.
        /// </summary>
        private void NewReportWizard_RecentFileChanged(object sender, EventArgs e)
        {
            IStiFormReadWriter recentFileReadWriter;
            var recentFile = (StiRecentFile)wizard.RecentFile;

            if (recentFile.IsCloud)
                recentFileReadWriter = new SaveLoad.StiCloudFormReadWriter(recentFile.CloudKey, this);
            else
                recentFileReadWriter = new SaveLoad.StiLocalFormReadWriter(recentFile.Path, true);

            FireAndForget(async () =>
            {
                await OpenForm(recentFileReadWriter);
                wizard.Visibility = Visibility.Collapsed;
                formDesigner.Visibility = Visibility.Visible;
                fileMenu.Visibility = Visibility.Collapsed;
                MainGrid.Children.Remove(wizard);
            });
        }

        #endregion

        #region Shortcut handling

        /// <summary>
        /// The New, Open and Save shortcuts only work while the designer is visible, so they do
        /// nothing over the file menu or the start screen.
        /// </summary>
        private void New_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = formDesigner.Visibility == Visibility.Visible;
            e.Handled = true;
        }

        private void New_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ShowFileMenu();
            fileMenu.SelectNewTab();
        }

        private void Open_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = formDesigner.Visibility == Visibility.Visible;
            e.Handled = true;
        }

        private void Open_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            ShowFileMenu();
            fileMenu.SelectOpenFileTab();
        }

        private void Save_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = formDesigner.Visibility == Visibility.Visible;
            e.Handled = true;
        }

        private void Save_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            FireAndForget(SaveCurrentForm);
        }

        #endregion

        #region Account events

        /// <summary>
        /// Sends the current user and license key to the designer whenever the account's user
        /// information changes.
        /// </summary>
        private async void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            var user = StiAccountSettings.CurrentAccount.User;
            var license = StiLicenseHelper.LicenseKey();

            await formDesigner.Core.UpdateUserInfoAsync(user, license);
        }

        /// <summary>
        /// After the notification window closes, a message that blocks or deletes the license signs
        /// the user out. Any error while showing the window is ignored.
        /// </summary>
        private void CurrentAccount_ShowNewNotifications(object sender, EventArgs e)
        {
            try
            {
                if (!(e is StiAccountNotificationCollectionEventArgs eventArguments))
                    return;

                StiAccountSettings.CurrentAccount.AccountCreater.GetNotificationCollectionWindow(eventArguments)
                    .ShowDialog(GetThisWindowHandle());
                if (eventArguments.Messages.Any(m =>
                    m.Message.Ident == StiNoticeIdent.BlockLicense || m.Message.Ident == StiNoticeIdent.DeleteLicense))
                {
                    StiAccountSettings.CurrentAccount?.Logout();
                }
            }
            catch
            {
                // UI is not ready to show multiple windows.
            }
        }

        /// <summary>
        /// Messages of any other event-args type are ignored.
        /// </summary>
        private void CurrentAccount_ShowNewMessage(object sender, EventArgs e)
        {
            try
            {
                if (!(e is StiAccountMessageEventArgs eventArguments))
                    return;

                StiAccountSettings.CurrentAccount.AccountCreater.GetMessageWindow(eventArguments)
                    .ShowDialog(GetThisWindowHandle());
            }
            catch
            {
                // UI is not ready to show multiple windows.
            }
        }

        #endregion
    }
}
