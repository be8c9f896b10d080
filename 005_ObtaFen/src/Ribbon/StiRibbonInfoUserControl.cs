/*
 * Builds the Info group of the ribbon menu with three actions on the designer's report: report
 * options, saving it encrypted with a password, and checking for issues. The constructor keeps the
 * menu, sets texts and icons, and hides the issue check when the ribbon option turns it off. It
 * calls RefreshState last. RefreshState and the password handler share one rule: the protect
 * action is disabled once the report file name ends in .mrx.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.RecentFiles;
using ObtaFen.Check;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace ObtaFen.Ribbon
{
	[DesignTimeVisible(false)]
	public partial class StiRibbonInfoUserControl : UserControl
    {
        #region Fields
        private StiCloudNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Methods
        public void Localize()
        {
            this.groupLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "Info");
            this.textBlockButtonReportOptions.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "ReportOptions");
            this.textBlockButtonProtectDocument.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            this.textBlockButtonCheckIssues.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuCheckIssues");

            this.textBlockReportOptionsTitle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "ReportOptions");
            this.textBlockReportOptions.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "ReportOptionsAdditionalDescription");
            this.textBlockProtectDocumentTitle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "EncryptWithPasswordDescription");
            this.textBlockProtectDocument.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "EncryptWithPasswordAdditionalDescription");
            this.textBlockCheckIssuesTitle.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuCheckIssues");
            this.textBlockCheckIssues.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ReportInfo", "CheckIssuesAdditionalDescription");
        }

        public void RefreshState()
        {
            // Example: Sales.mrt leaves the protect grid enabled and Sales.mrx disables it;
            // ReportFileName must not be null here.
            this.gridProtectDocument.IsEnabled = !nativateRibbonMenu.DesignerControl.ReportFileName.EndsWith(".mrx");
        }
        #endregion

        /// <summary>
        /// Leaves nativateRibbonMenu null, so RefreshState and the click handlers need the
        /// constructor that takes the menu.
        /// </summary>
        public StiRibbonInfoUserControl()
        {
            InitializeComponent();
        }

        public StiRibbonInfoUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.nativateRibbonMenu = nativateRibbonMenu;
            Localize();

            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.ReportOptions(StiImageSize.Large), this.imageReportOptions, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.ProtectReport(StiImageSize.Large), this.imageProtectDocument, StiScaleImageMode.None);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.CheckForIssues(StiImageSize.Large), this.imageCheckIssues, StiScaleImageMode.None);
            this.gridCheckIssues.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuCheckForIssues ? Visibility.Visible : Visibility.Collapsed;

            // Runs last, after the menu field is set, because it reads the designer's report file
            // name.
            RefreshState();
        }
        #region Methods.EventHandlers
        private void ButtonReportOptions_Click(object sender, RoutedEventArgs e)
        {
            // Each handler unchecks the application button before starting its action.
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.MainMenu.InvokeReportSetup(nativateRibbonMenu.DesignerControl);
        }

        private void ButtonProtectDocument_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            var savePasswordWindow = new StiSavePasswordWindow
            {
                Owner = StiWindowHelper.FindWindow(nativateRibbonMenu.DesignerControl),
            };

            // Only a confirmed password window continues; cancelling leaves the report untouched.
            if (savePasswordWindow.ShowDialog() == true)
            {
                // The target path swaps the extension: C:\Reports\Sales.mrt becomes
                // C:\Reports\Sales.mrx.
                var filePathMrx = Path.ChangeExtension(this.nativateRibbonMenu.DesignerControl.ReportFileName, ".mrx");

                // If the report was saved before and that .mrx file already exists, the user picks
                // the target in a Save As dialog; otherwise the derived path is used as is.
                if (!this.nativateRibbonMenu.DesignerControl.ReportNeverSaved && File.Exists(filePathMrx))
                {
                    using (var saveDialog = new System.Windows.Forms.SaveFileDialog())
                    {
                        // A null default folder is passed as an empty string.
                        saveDialog.InitialDirectory = StiRecent.Current.LocalDefaultFolder ?? "";
                        saveDialog.OverwritePrompt = true;
                        saveDialog.DefaultExt = "mrx";
                        saveDialog.Filter = new StiEncryptedReportSLService().GetFilter();
                        saveDialog.RestoreDirectory = true;
                        saveDialog.Title = StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileReportSaveAs"));
                        // The dialog is pre-filled with the name without its extension, Sales in
                        // the example, and FilterIndex 1 selects the first filter entry.
                        saveDialog.FileName = Path.GetFileNameWithoutExtension(filePathMrx);
                        saveDialog.FilterIndex = 1;

                        // Cancelling, or returning an empty name, leaves the whole action and
                        // drops the entered password.
                        if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveDialog.FileName))
                        {
                            filePathMrx = saveDialog.FileName;
                        }
                        else return;
                    }
                }

                // Disabled at once, matching RefreshState's rule for the .mrx name set just below.
                this.gridProtectDocument.IsEnabled = false;

                var designer = this.nativateRibbonMenu.DesignerControl;
                // The file name and the key are both set before RefreshReportFile is called, so
                // the refresh runs with the encrypted target and its password.
                designer.ReportFileName = filePathMrx;
                designer.ReportKey = savePasswordWindow.Password;
                designer.RefreshReportFile();
            }
        }

        private void ButtonCheckIssues_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            // The checker runs against the designer control itself.
            StiReportChecker.RunReportChecker(nativateRibbonMenu.DesignerControl);
        }
        #endregion
    }
}
