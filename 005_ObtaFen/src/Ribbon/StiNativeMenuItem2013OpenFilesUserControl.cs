/*
 * Builds the "Open" page of the designer's ribbon application menu, with three side tabs: recent
 * files, cloud items, and imports from other report formats. The constructor localizes captions,
 * fills up to nine recent-file slots through RefreshRibbonRecentFiles, and shows or hides buttons
 * based on global designer options and the current cloud account. Click handlers either switch
 * which of the three panels is visible, or close the application menu and hand work to the
 * designer control held by the owning ribbon menu. Each import handler follows the same order:
 * unsaved-changes check, delegate lookup, file dialog, byte read, delegate call, then ShowReport.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Ribbon {
    [DesignTimeVisible(false)]
    public partial class StiNativeMenuItem2013OpenFilesUserControl : System.Windows.Controls.UserControl {
        /// <summary>
        /// The owning ribbon menu. It supplies the designer control, the recent-files list and the
        /// application button that most handlers uncheck to close the menu. It is assigned only
        /// after the design-mode check in the constructor, so it stays null inside a visual
        /// designer.
        /// </summary>
        StiCloudNativeRibbonMenu nativateRibbonMenu;

        /// <summary>
        /// Runs in a fixed order: localization first, then the recent list, then option-driven
        /// visibility, then icons. Recent files are loaded here only when the menu already has a
        /// designer control, because each slot is resolved through a global event that receives
        /// that control.
        /// </summary>
        public StiNativeMenuItem2013OpenFilesUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu) {
            this.InitializeComponent();

            // In a visual designer the control stops right after InitializeComponent. It skips
            // localization, option checks and icon loading, and it leaves the ribbon menu field
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this)) 
                return;

            this.Localize();

            this.nativateRibbonMenu = nativateRibbonMenu;
            if (nativateRibbonMenu.DesignerControl != null)
                RefreshRibbonRecentFiles();

            // Both the main-menu option and the ribbon option must allow recent files. If either
            // one is off, the tab button and its panel are collapsed together.
            if (!StiOptions.Designer.MainMenu.ShowFileRecentFiles || !StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles) {
                this.buttonRecent.Visibility = Visibility.Collapsed;
                this.recentPanel2010.Visibility = Visibility.Collapsed;
            }

            // Import is offered only when all seven of these delegates are configured. If even one
            // is null, the whole import tab is hidden, even if the others could work.
            if (StiOptions.Designer.MainMenu.ImportActiveReports == null ||
                StiOptions.Designer.MainMenu.ImportComponentOneReports == null ||
                StiOptions.Designer.MainMenu.ImportFastReports == null ||
                StiOptions.Designer.MainMenu.ImportReportSharpShooter == null ||
                StiOptions.Designer.MainMenu.ImportRtf == null ||
                StiOptions.Designer.MainMenu.ImportTelerikReports == null ||
                StiOptions.Designer.MainMenu.ImportVisualFoxPro == null) {
                this.buttonImport.Visibility = Visibility.Collapsed;
            }
            else {
                this.buttonImport.Visibility = Visibility.Visible;
            }

            // The cloud tab is made visible only when an account is signed in. Without one, this
            // code leaves it at its markup visibility.
            if (StiAccountSettings.CurrentAccount != null) {
                this.buttonCloud.Visibility = Visibility.Visible;
            }

            StiDesignerWpfImages.InitImage(this.imageRecent, StiDesignerWpfImages.Actions.RecentFiles());
            StiDesignerWpfImages.InitImage(this.imageOpen, StiDesignerWpfImages.Actions.BigOpen());
            StiDesignerWpfImages.InitImage(this.imageImport, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageCloud, StiDesignerWpfImages.Actions.BigCloud());


            // Every import entry uses the same generic import icon. Only the four tab buttons get
            // distinct images.
            StiDesignerWpfImages.InitImage(this.imageActiveReports, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageComponentOne, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageCrystalReports, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageDevExpress, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageFastReport, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageMicrosoftReportingServices, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageReportSharpShooter, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageRTF, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageTelerikReporting, StiDesignerWpfImages.Actions.ImportFiles());
            StiDesignerWpfImages.InitImage(this.imageVisualFoxPro, StiDesignerWpfImages.Actions.ImportFiles());
        }

        /// <summary>
        /// Applies the result of an import delegate. A null result is ignored. A result with a
        /// report replaces the designer's current report. A result without a report shows its error
        /// collection in a message box. If there is no report and no errors, nothing happens at
        /// all.
        /// </summary>
        private void ShowReport(StiImportResult importResult) {
            if (importResult == null)
                return;

            if (importResult.Report != null) {
                this.nativateRibbonMenu.DesignerControl.Report = importResult.Report;
            }
            else {
                if (importResult.Errors != null && importResult.Errors.Count > 0) {
                    System.Windows.Forms.MessageBox.Show(importResult.Errors.ToString(), "Errors", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Rereads the recent-files store and maps entries one-to-one onto the nine fixed slots in
        /// the markup: entry 0 goes to slot 01, entry 8 to slot 09. The second loop then collapses
        /// the slots left over. For example, with 3 entries, slots 01–03 are filled and 04–09 are
        /// hidden; with 0 entries, all nine are hidden. Because the method is public virtual, it
        /// can be called again after the list changes.
        /// </summary>
        public virtual void RefreshRibbonRecentFiles()
        {
            nativateRibbonMenu.RecentFiles.Read();

            int files_count = nativateRibbonMenu.RecentFiles.Count;
            // This limits the list to the nine slots that exist. Indices 0–8 are the only ones the
            // branch chain below can resolve to a button.
            if (files_count > 9) files_count = 9;
            if (files_count > 15) files_count = 15;
            for (int index_file = 0; index_file < files_count; index_file++)
            {
                RibbonButton recentButton = null;
                TextBlock recentLabelMain = null;
                TextBlock recentLabelSub = null;
                Grid recentGrid = null;

                if (index_file == 0)
                {
                    recentButton = this.buttonRecentFile01;
                    recentLabelMain = this.buttonRecentFile01TitleLabel;
                    recentLabelSub = this.buttonRecentFile01Label;
                    recentGrid = this.gridRecentFiles01Image;

                }
                else if (index_file == 1)
                {
                    recentButton = this.buttonRecentFile02;
                    recentLabelMain = this.buttonRecentFile02TitleLabel;
                    recentLabelSub = this.buttonRecentFile02Label;
                    recentGrid = this.gridRecentFiles02Image;
                }
                else if (index_file == 2)
                {
                    recentButton = this.buttonRecentFile03;
                    recentLabelMain = this.buttonRecentFile03TitleLabel;
                    recentLabelSub = this.buttonRecentFile03Label;
                    recentGrid = this.gridRecentFiles03Image;
                }
                else if (index_file == 3)
                {
                    recentButton = this.buttonRecentFile04;
                    recentLabelMain = this.buttonRecentFile04TitleLabel;
                    recentLabelSub = this.buttonRecentFile04Label;
                    recentGrid = this.gridRecentFiles04Image;
                }
                else if (index_file == 4)
                {
                    recentButton = this.buttonRecentFile05;
                    recentLabelMain = this.buttonRecentFile05TitleLabel;
                    recentLabelSub = this.buttonRecentFile05Label;
                    recentGrid = this.gridRecentFiles05Image;
                }
                else if (index_file == 5)
                {
                    recentButton = this.buttonRecentFile06;
                    recentLabelMain = this.buttonRecentFile06TitleLabel;
                    recentLabelSub = this.buttonRecentFile06Label;
                    recentGrid = this.gridRecentFiles06Image;
                }
                else if (index_file == 6)
                {
                    recentButton = this.buttonRecentFile07;
                    recentLabelMain = this.buttonRecentFile07TitleLabel;
                    recentLabelSub = this.buttonRecentFile07Label;
                    recentGrid = this.gridRecentFiles07Image;
                }
                else if (index_file == 7)
                {
                    recentButton = this.buttonRecentFile08;
                    recentLabelMain = this.buttonRecentFile08TitleLabel;
                    recentLabelSub = this.buttonRecentFile08Label;
                    recentGrid = this.gridRecentFiles08Image;
                }
                else if (index_file == 8)
                {
                    recentButton = this.buttonRecentFile09;
                    recentLabelMain = this.buttonRecentFile09TitleLabel;
                    recentLabelSub = this.buttonRecentFile09Label;
                    recentGrid = this.gridRecentFiles09Image;
                }

                // The global event gets a chance to change what is shown for each entry: its
                // visibility, display name and file name. The button's Tag, however, still
                // receives the raw stored entry, so a click opens the real file no matter how it
                // was displayed.
                var recentFile = StiOptions.Engine.GlobalEvents.InvokeDisplayRecentFileInDesigner(this.nativateRibbonMenu.DesignerControl, 
                    nativateRibbonMenu.RecentFiles.Get(index_file));

                recentButton.Visibility = recentFile.Visible ? Visibility.Visible : Visibility.Collapsed;
                // Cloud entries are stored under names beginning with "cloud" (ButtonCloud_Click
                // builds "cloud\key\file"). For these, the tooltip and sub-label show a fixed
                // service caption instead of a meaningless pseudo-path. Local entries show the
                // full path as the tooltip and only the folder as the sub-label.
                recentButton.ToolTip = recentFile.FileName.StartsWith("cloud") ? "Stimulsoft Cloud" : recentFile.FileName;
                recentButton.Tag = nativateRibbonMenu.RecentFiles.Get(index_file);
                recentLabelMain.Text = recentFile.DisplayName;                                            
                recentLabelSub.Text = recentFile.FileName.StartsWith("cloud") ? "Stimulsoft Cloud" : System.IO.Path.GetDirectoryName(recentFile.FileName);
                // The icon grid is emptied before a new image is added, so repeated refreshes
                // don't stack icons in the same slot.
                recentGrid.Children.Clear();

                System.Windows.Controls.Image designerImage;

			    // Picks the slot icon by content. Cloud entries are checked by their cloud key for
			    // dashboard content. Local files are tested for forms first, then dashboards, and
			    // otherwise fall back to the plain report icon. So a file that matches both forms
			    // and dashboards gets the forms icon.
			    if (recentFile.FileName.StartsWith("cloud"))
				    designerImage = StiDashboardRecentHelper.ContainsDbs(recentFile.RecentFile.CloudKey) ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.DashboardCloudFile()) : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.ReportCloudFile());

			    else {
				    if (Stimulsoft.Base.Helpers.StiReportContentHelper.ContainsForms(recentFile.FileName))
					    designerImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.Forms());

				    else if (Stimulsoft.Base.Helpers.StiReportContentHelper.ContainsDbs(recentFile.FileName))
					    designerImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.DashboardFile());

				    else
					    designerImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.ReportFile());
			    }

                recentGrid.Children.Add(designerImage);
            }

            // Collapses every slot from files_count up to slot 09, so entries left over from a
            // longer earlier list don't stay visible after the list shrinks.
            for (int index_file = files_count; index_file < 9; index_file++)
            {
                RibbonButton recentButton = null;
                if (index_file == 0) recentButton = this.buttonRecentFile01;
                if (index_file == 1) recentButton = this.buttonRecentFile02;
                if (index_file == 2) recentButton = this.buttonRecentFile03;
                if (index_file == 3) recentButton = this.buttonRecentFile04;
                if (index_file == 4) recentButton = this.buttonRecentFile05;
                if (index_file == 5) recentButton = this.buttonRecentFile06;
                if (index_file == 6) recentButton = this.buttonRecentFile07;
                if (index_file == 7) recentButton = this.buttonRecentFile08;
                if (index_file == 8) recentButton = this.buttonRecentFile09;

                recentButton.Visibility = Visibility.Collapsed;
            }
        }

        void Localize() {
            // Reuses the main menu's "open" caption as the group header, with accelerator and
            // ellipsis removed. For example, "&Open..." becomes "Open". The cloud caption is a
            // fixed string and is not localized.
            this.groupCreateNewReport.Header = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
            this.buttonRecentTitle.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
            this.buttonOpenTitle.Text = StiLocalization.Get("ReportOpen", "Browse");
            this.buttonCloudTitle.Text = "Stimulsoft Cloud";
            this.buttonImportTitle.Text = StiLocalization.Get("ReportOpen", "Import");
        }

        /// <summary>
        /// Closes the application menu before opening, then awaits the designer's async recent-file
        /// action. The entry comes from the Tag that RefreshRibbonRecentFiles stored on the clicked
        /// slot.
        /// </summary>
        async void ButtonRecentFile_Click(object sender, RoutedEventArgs e) {            
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            var button = sender as RibbonButton;
            var recentFile = button.Tag as StiRecentFile;
            await StiCloudActions.Native.MainMenu.InvokeRecentFileAsync(this.nativateRibbonMenu.DesignerControl, recentFile);
        }

        /// <summary>
        /// Recent, Import and Cloud act like tabs. Each handler makes its own panel visible and
        /// collapses the other two, so only one panel shows at a time.
        /// </summary>
        private void ButtonRecent_Click(object sender, RoutedEventArgs e) {
            this.buttonRecent.IsChecked = true;
            this.buttonImport.IsChecked = false;

            this.recentPanel2010.Visibility = Visibility.Visible;
            this.importPanel2010.Visibility = Visibility.Collapsed;
            this.cloudPanel2010.Visibility = Visibility.Collapsed;
        }

        private void ButtonImport_Click(object sender, RoutedEventArgs e) {
            this.buttonRecent.IsChecked = false;
            this.buttonImport.IsChecked = true;

            this.recentPanel2010.Visibility = Visibility.Collapsed;
            this.importPanel2010.Visibility = Visibility.Visible;
            this.cloudPanel2010.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Switches to the cloud panel and, if an account is signed in, opens the cloud picker as a
        /// modal dialog owned by the host window. Nothing is loaded unless the dialog returns true
        /// with a non-empty item key and a result that is a StiReport.
        /// </summary>
        private void ButtonCloud_Click(object sender, RoutedEventArgs e) {
            this.buttonRecent.IsChecked = false;
            this.buttonImport.IsChecked = false;

            this.recentPanel2010.Visibility = Visibility.Collapsed;
            this.importPanel2010.Visibility = Visibility.Collapsed;
            this.cloudPanel2010.Visibility = Visibility.Visible;

            if (StiAccountSettings.CurrentAccount != null) {
                try {
                    Window window = StiWindowHelper.FindWindow(this);
                    // The dialog is placed at a fixed offset from the host window's top-left
                    // corner in screen coordinates. For example, a window at (200, 150) puts the
                    // dialog at (585, 250).
                    Point pt = window.PointToScreen(new Point(0, 0));
                    double X = pt.X + 385;
                    double Y = pt.Y + 100;

                    IntPtr parent = new System.Windows.Interop.WindowInteropHelper(window).Handle;
                    IStiCloudOpenWindow form = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudOpenWindow();
                    if (form.ShowDialog(parent, X, Y) == true) {
                        var report = form.Report as StiReport;
                        if (!string.IsNullOrEmpty(form.ReportItemKey) && report != null) {
                            // Before assigning the cloud report, the designer's state is reset:
                            // the report key is cleared, the report is marked as already saved,
                            // and it is bound to the cloud item key and the report's own file
                            // name.
                            this.nativateRibbonMenu.DesignerControl.ReportKey = null;
                            this.nativateRibbonMenu.DesignerControl.Report = report;
                            this.nativateRibbonMenu.DesignerControl.ReportNeverSaved = false;
                            this.nativateRibbonMenu.DesignerControl.ReportItemKey = form.ReportItemKey;
                            this.nativateRibbonMenu.DesignerControl.ReportFileName = report.ReportFile;
                            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

                            // Records the item in the recent list with a "cloud\" prefix. That
                            // prefix is how RefreshRibbonRecentFiles later recognizes it as a
                            // cloud entry and chooses the cloud icon and caption.
                            string recentFileName = $"cloud\\{form.ReportItemKey}\\{report.ReportFile}";
                            this.nativateRibbonMenu.RecentFiles.Add(recentFileName, form.ReportItemKey);

                            // Called last, after the key, file name and recent entry are all set,
                            // so the refresh sees the new values.
                            this.nativateRibbonMenu.DesignerControl.RefreshReportFile();
                        }
                    }
                } catch {
                }                
            }
        }

        /// <summary>
        /// Closes the application menu and hands file opening to the shared designer action. No
        /// save check is done here; any prompt is left to that action.
        /// </summary>
        void ButtonOpen_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.MainMenu.InvokeReportOpen(this.nativateRibbonMenu.DesignerControl);
        }

        /// <summary>
        /// This is the template shared by the import handlers. First the menu closes. If a designer
        /// is attached and TestReportSave returns true, the import is abandoned. Then the
        /// configured delegate is read, and if it is null nothing happens. Only after that does the
        /// file dialog open.
        /// </summary>
        private void ButtonActiveReports_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            var @delegate = StiOptions.Designer.MainMenu.ImportActiveReports;
            if (@delegate == null) return;

            // The WinForms dialog is disposed by the using block. The whole chosen file is read
            // into memory and passed to the delegate as bytes. Failures during the read or the
            // conversion are reported through StiExceptionProvider instead of propagating out of
            // the click handler.
            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "ActiveReports file (*.rpx)|*.rpx";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        var importResult = @delegate(bytes);
                        ShowReport(importResult);                    
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);                    
                    }
                }
            }
        }

        private void ButtonComponentOne_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            var @delegate = StiOptions.Designer.MainMenu.ImportComponentOneReports;
            if (@delegate == null) return;

            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "ComponentOne Reports file (*.xml)|*.xml";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        var importResult = @delegate(bytes);
                        ShowReport(importResult);
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }        

        private void ButtonFastReport_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            var @delegate = StiOptions.Designer.MainMenu.ImportFastReports;
            if (@delegate == null) return;

            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "FastReport.Net file (*.frx)|*.frx";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        var importResult = @delegate(bytes);
                        ShowReport(importResult);
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        private void ButtonMicrosoftReportingServices_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            // This delegate is checked only here. The constructor's visibility rule for the import
            // tab does not consider it.
            var @delegate = StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices;
            if (@delegate == null) return;

            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "Microsoft Reporting Services file (*.rdl)|*.rdl";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        var importResult = @delegate(bytes);
                        ShowReport(importResult);
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        private void ButtonReportSharpShooter_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            var @delegate = StiOptions.Designer.MainMenu.ImportReportSharpShooter;
            if (@delegate == null) return;

            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "Report Sharp Shooter file (*.rst)|*.rst";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        var importResult = @delegate(bytes);
                        ShowReport(importResult);
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        private void ButtonRTF_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            var @delegate = StiOptions.Designer.MainMenu.ImportRtf;
            if (@delegate == null) return;

            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "Rich Text Format (*.rtf)|*.rtf";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        var importResult = @delegate(bytes);
                        ShowReport(importResult);
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        private void ButtonTelerikReporting_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            var @delegate = StiOptions.Designer.MainMenu.ImportTelerikReports;
            if (@delegate == null) return;

            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "Telerik Reports file (*.trdx)|*.trdx";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytes = System.IO.File.ReadAllBytes(ofd.FileName);
                        var importResult = @delegate(bytes);
                        ShowReport(importResult);
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        private void ButtonVisualFoxPro_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (this.nativateRibbonMenu.DesignerControl != null) {
                if (this.nativateRibbonMenu.DesignerControl.TestReportSave())
                    return;
            }

            // This format is stored as two files. The chosen file and a companion file with the
            // same path but a different extension are read together and passed to the delegate as
            // a pair.
            var @delegate = StiOptions.Designer.MainMenu.ImportVisualFoxPro;
            if (@delegate == null) return;

            using (var ofd = new System.Windows.Forms.OpenFileDialog()) {
                ofd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                ofd.Filter = "Visual FoxPro file (*.frx)|*.frx";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    try {
                        byte[] bytesFrx = System.IO.File.ReadAllBytes(ofd.FileName);
                        // The companion path keeps the folder and base name, and only the
                        // extension changes. For example, C:\r\a.frx becomes C:\r\a.frt. If the
                        // companion file is missing, ReadAllBytes throws and the error is shown
                        // through the catch below.
                        string frtFileName = System.IO.Path.ChangeExtension(ofd.FileName, "frt");
                        byte[] bytesFrt = System.IO.File.ReadAllBytes(frtFileName);
                        var importResult = @delegate(bytesFrx, bytesFrt);
                        ShowReport(importResult);
                    }
                    catch (Exception exception) {
                        StiExceptionProvider.Show(exception);
                    }
                }
            }
        }

        /// <summary>
        /// This entry doesn't import in place. It closes the menu and launches an external address
        /// through StiProcess.
        /// </summary>
        private void ButtonCrystalReports_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiProcess.Start("https://importtools.example/Import.CrystalReports");
        }

        /// <summary>
        /// Like the previous entry, this one only closes the menu and opens an external address. No
        /// designer state changes.
        /// </summary>
        private void ButtonDevExpress_Click(object sender, RoutedEventArgs e) {
            this.nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiProcess.Start("https://importtools.example/Import.XtraReports");
        }
    }
}
