/*
 * A WPF ribbon file menu that implements the menu host interface by passing almost every request
 * to internal events that its owner subscribes to. The New, Open, Save As and Account items each
 * put one tab into the right panel and check only their own item. The constructor builds the
 * new-report wizard, open and save-as tabs up front. The account tab is built on first selection,
 * because it needs the owner window handle. When an event has no subscriber, the calls fall back
 * to defaults: a zero handle, the name "Form", completed tasks, false or an empty byte array.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Ribbon22;
using Stimulsoft.Form;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Stimulsoft.Designer.Forms
{
    /// <summary>
    /// Interaction logic for StiFileMenuControl.xaml
    /// </summary>
    internal partial class StiFileMenuControl : UserControl, IStiRibbonMenuControl
    {
        /// <summary>
        /// Both recent-files flags are fixed at true and do not depend on any state.
        /// </summary>
        public bool ShowFileRecentFiles => true;

        public bool ShowMainMenuRecentFiles => true;
        
        public object GetDesignerControl()
        {
            return null;
        }

        public IntPtr GetOwnerWindowHandle()
        {
            // The window comes from OwnerWindowRequested, so the result is IntPtr.Zero when no
            // handler is attached or the handler returns null.
            var window = (Window)GetOwnerWindow();

            return (window != null) ? new WindowInteropHelper(window).Handle : IntPtr.Zero;
        }

        public object GetOwnerWindow() => OwnerWindowRequested?.Invoke();

        /// <summary>
        /// There is no null check here, so this needs an OwnerWindowRequested handler that returns
        /// a real window.
        /// </summary>
        public string GetDesignerTitle() => ((Window)GetOwnerWindow()).Title;

        /// <summary>
        /// Falls back to "Form" when there is no handler or the handler returns null.
        /// </summary>
        public string GetReportName() => CurrentFormNameRequested?.Invoke() ?? "Form";

        public void ShowMessage(string message)
        {
            StiMessageBox.Show((Window)GetOwnerWindow(), message, MessageBoxImage.Hand);
        }

        public bool ShowMessageYesNo(string message, string caption)
        {
            // Returns true only for a Yes result; any other result gives false.
            return StiMessageBox.Show((Window)GetOwnerWindow(), message, caption, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        public void ShowWarningMessage(string message)
        {
            StiMessageBox.Show((Window)GetOwnerWindow(), message, MessageBoxImage.Exclamation);
        }

        public void CloseMenu() => ClosingRequested?.Invoke();

        /// <summary>
        /// With no handler this returns a completed task, so an awaiting caller carries on without
        /// anything being opened.
        /// </summary>
        public Task OpenFileAsync(string path) => OpenLocalFileOptionSelected?.Invoke(path) ?? Task.CompletedTask;
        
        public Task OpenFileAsync(StiRecentFile recentFile) => OpenLocalFileOptionSelected?.Invoke(recentFile.Path) ?? Task.CompletedTask;

        /// <summary>
        /// The cloud overload passes the recent file's CloudKey instead of its Path, and reports
        /// false when no handler is attached.
        /// </summary>
        public Task<bool> OpenCloudFileAsync(StiRecentFile recentFile) => OpenCloudFileOptionSelected?.Invoke(recentFile.CloudKey) ?? Task.FromResult(false);
        
        public Task<bool> OpenCloudFileAsync(string itemKey) => OpenCloudFileOptionSelected?.Invoke(itemKey) ?? Task.FromResult(false);

        public Task ProcessBrowseReportAsync(string initDirectory) => BrowseLocalFilesOptionSelected?.Invoke(initDirectory) ?? Task.CompletedTask;

        /// <summary>
        /// Browse and save-to-folder use the same event: a null path here and a real path below let
        /// the handler tell the two apart.
        /// </summary>
        public void SaveAsBrowse() => ChooseLocalFileToSaveAsOptionSelected?.Invoke(null);

        public void SaveToLocalFolder(string path) => ChooseLocalFileToSaveAsOptionSelected?.Invoke(path);

        /// <summary>
        /// With no handler, callers receive an empty array instead of null.
        /// </summary>
        public Task<byte[]> SaveReportToByteArray() => CurrentFormBytesRequested?.Invoke() ?? Task.FromResult(new byte[0]);

        /// <summary>
        /// Creates a new form on each call rather than returning the form that is being edited.
        /// </summary>
        public object GetReport() => StiReport.CreateNewForm();

        /// <summary>
        /// Ignores key and subkey and returns defValue, so a value written through the setters is
        /// never read back.
        /// </summary>
        public bool GetSettingsBool(string key, string subkey, bool defValue)
        {
            return defValue;
        }

        public void SetSettingsBool(string key, string subkey, bool value)
        {
            
        }

        public string GetSettingsStr(string key, string subkey, string defValue)
        {
            return defValue;
        }

        public void SetSettingsStr(string key, string subkey, string value)
        {
            
        }

        /// <summary>
        /// Returns a new, empty list on each call.
        /// </summary>
        public List<StiImportTag> GetImportData()
        {
            return new List<StiImportTag>();
        }

        public void ProcessActiveReports()
        {

        }

        public void ProcessComponentOne()
        {

        }

        public void ProcessCrystalReports()
        {

        }

        public void ProcessDevExpress()
        {

        }

        public void ProcessListAndLabel()
        {

        }

        public void ProcessFastReport()
        {

        }

        public void ProcessMicrosoftReportingServices()
        {

        }

        public void ProcessReportSharpShooter()
        {

        }

        public void ProcessRichTextRTF()
        {

        }

        public void ProcessTelerikReporting()
        {

        }

        public void ProcessVisualFoxPro()
        {

        }

        /// <summary>
        /// Action events report user actions to the owner, while the Func events below work as
        /// callbacks that the control invokes to get data such as the window, the form name or the
        /// form bytes.
        /// </summary>
        internal event Action ClosingRequested;
        internal event StiCreatedReportEventHandler NewReportCreatedByWizard;
        internal event Action SaveButtonClicked;
        internal event StiReportSavedToCloudEventHandler ReportSavedToCloud;
        internal event Action AboutButtonClicked;

        internal event Func<Window> OwnerWindowRequested;
        internal event Func<string> CurrentFormNameRequested;

        internal event Func<string, Task> OpenLocalFileOptionSelected;
        internal event Func<string, Task<bool>> OpenCloudFileOptionSelected;
        internal event Func<string, Task> BrowseLocalFilesOptionSelected;
        internal event Action<string> ChooseLocalFileToSaveAsOptionSelected;

        internal event Func<Task<byte[]>> CurrentFormBytesRequested;

        #region Fields
        /// <summary>
        /// These three tabs are built once in the constructor and reused each time they are
        /// selected.
        /// </summary>
        private readonly StiNewReportWizardControl newTab;
        private readonly StiRibbonOpenUserControl openFileTab;
        private readonly StiRibbonSaveAsUserControl saveAsTab;

        /// <summary>
        /// Stays null until SelectAccountTab first runs.
        /// </summary>
        private Accounts.Wpf.Account.StiAccountControl accountTab;
        #endregion

        #region Methods
        private void LoadImages()
        {
            this.newImage.Source = StiImages.Ribbon.NewIcon();
            this.openImage.Source = StiImages.Ribbon.FolderIcon();
        }

        internal void LoadLocalizedText()
        {
            // Removes "&" and "..." from the localized captions before they are shown as labels.
            this.labelNew.Text = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", string.Empty).Replace("...", string.Empty);

            this.biAccountLabel.Text = StiLocalization.Get("Cloud", "Account").Replace("&", string.Empty).Replace("...", string.Empty);

            this.labelSave.Text = StiLocalization.Get("MainMenu", "menuFileSave").Replace("&", string.Empty).Replace("...", string.Empty);
            this.labelOpen.Text = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
            this.labelSaveAs.Text = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);

            this.biAboutLabel.Text = StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", string.Empty).Replace("...", string.Empty);

            this.openFileTab.Localize();
            this.saveAsTab.Localize();

            // The null-conditional is needed because the account tab may not have been created
            // yet.
            this.accountTab?.Localize();
        }
        #endregion

        #region Methods.Select
        internal void SelectNewTab()
        {
            // InitShow runs on every selection, before the wizard is placed in the panel.
            this.newTab.InitShow();

            this.rightPanel.Child = this.newTab;

            this.itemNew.IsChecked = true;
            this.itemOpen.IsChecked = false;
            this.itemSaveAs.IsChecked = false;
            this.itemAccount.IsChecked = false;
        }

        internal void SelectOpenFileTab()
        {
            // The open tab is reset each time it is shown; the save-as tab below is shown without
            // a reset.
            this.openFileTab.ResetState();
            this.rightPanel.Child = this.openFileTab;

            this.itemNew.IsChecked = false;
            this.itemOpen.IsChecked = true;
            this.itemSaveAs.IsChecked = false;
            this.itemAccount.IsChecked = false;
        }

        internal void SelectSaveAsTab()
        {
            this.rightPanel.Child = this.saveAsTab;

            this.itemNew.IsChecked = false;
            this.itemOpen.IsChecked = false;
            this.itemSaveAs.IsChecked = true;
            this.itemAccount.IsChecked = false;
        }

        internal void SelectAccountTab()
        {
            // Created on first use with the owner window handle. The handle comes from
            // OwnerWindowRequested, which the owner can only have subscribed after construction.
            if (this.accountTab == null)
                this.accountTab = new Accounts.Wpf.Account.StiAccountControl(this.GetOwnerWindowHandle());

            this.rightPanel.Child = this.accountTab;

            this.itemNew.IsChecked = false;
            this.itemOpen.IsChecked = false;
            this.itemSaveAs.IsChecked = false;
            this.itemAccount.IsChecked = true;
        }
        #endregion

        #region Event.Handlers
        private void RibbonApplicationBackButton_Click(object sender, RoutedEventArgs e)
        {
            this.ClosingRequested?.Invoke();
            // Marking the routed event handled keeps it from bubbling further up.
            e.Handled = true;
        }

        private void ItemSave_Click(object sender, RoutedEventArgs e)
        {
            this.SaveButtonClicked?.Invoke();
            e.Handled = true;
        }

        private void ItemAbout_Click(object sender, RoutedEventArgs e)
        {
            this.AboutButtonClicked?.Invoke();
            e.Handled = true;
        }

        public Task<bool> OpenGoogleDriveFileAsync(string id)
        {
            // Returns false on every call, without raising any event.
            return Task.FromResult(false);
        }
        #endregion

        #region Methods
        public StiFileMenuControl()
        {
            InitializeComponent();

            // The wizard is created through the factory and cast to the concrete control type, so
            // ReportCreated can be subscribed here.
            this.newTab = (StiNewReportWizardControl)StiWizardsCreater.GetNewReportWizardControl(true, null, null);
            // Re-raises the wizard's event and passes on its original sender and arguments.
            this.newTab.ReportCreated += (s, e) => this.NewReportCreatedByWizard?.Invoke(s, e);

            // The tabs receive this control and call back through its interface methods, which in
            // turn raise the events above.
            this.openFileTab = new StiRibbonOpenUserControl(this);

            this.saveAsTab = new StiRibbonSaveAsUserControl(this);
            this.saveAsTab.ReportSavedToCloud += (s, e) => this.ReportSavedToCloud?.Invoke(s, e);

            // Runs after InitializeComponent, because the image elements it fills are created by
            // the XAML.
            this.LoadImages();
        }
        #endregion
        
        #region Event.Handlers.ItemsMenu

        /// <summary>
        /// The item handlers only call the Select methods, which the owner can also call directly
        /// to open a given tab.
        /// </summary>
        private void ItemNew_Click(object sender, RoutedEventArgs e)
        {
            SelectNewTab();
        }

        private void ItemOpen_Click(object sender, RoutedEventArgs e)
        {
            SelectOpenFileTab();
        }

        private void ItemSaveAs_Click(object sender, RoutedEventArgs e)
        {
            SelectSaveAsTab();
        }

        private void ItemAccount_Click(object sender, RoutedEventArgs e)
        {
            SelectAccountTab();
        }
        #endregion
    }
}
