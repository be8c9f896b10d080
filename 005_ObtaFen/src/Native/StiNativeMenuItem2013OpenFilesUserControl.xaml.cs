/*
 * A ribbon backstage page for opening reports in the designer held by the menu passed to the
 * constructor. The constructor localizes captions, fills up to nine recent-file buttons and hides
 * the recent-files, import and cloud sections according to global options and whether a cloud
 * account is signed in. Three toggle handlers switch which side panel shows: recent files, import
 * or cloud. Each import handler closes the application menu, asks the designer whether to stop,
 * reads the chosen file as bytes and passes them to an import delegate from the global options;
 * ShowReport then loads the result or shows its errors. Picking a file in the cloud dialog loads
 * that report and adds a "cloud\..." key to the recent list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using System.Diagnostics;
using System.Windows.Interop;

namespace ObtaFen.Native
{
    #region StiNativeMenuItem2013OpenFilesUserControl
    
    [DesignTimeVisible(false)]
	public partial class StiNativeMenuItem2013OpenFilesUserControl : UserControl
    {
        #region Properties
        /// <summary>
        /// The menu that owns this page; it supplies the designer control, the recent-file list and
        /// the application button that every handler unchecks to close the menu. It is set only in
        /// the constructor and stays null when the control is built in design mode.
        /// </summary>
        StiWpfNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Methods.ShowFile
        /// <summary>
        /// Shows the imported report in the designer or the import errors.
        /// </summary>
        private void ShowReport(StiImportResult importResult)
        {
            // A null result means the importer returned nothing, so the current report is left as
            // it is and no message appears.
            if (importResult == null)
            {
                return;
            }
            else if (importResult.Report != null)
            {
                // A report in the result wins over any errors; errors are reported only when no
                // report was produced.
                nativateRibbonMenu.designerControl.Report = importResult.Report;
            }
            else
            {
                // An empty or missing error list with no report shows nothing, so the import ends
                // without any feedback.
                if (importResult.Errors != null && importResult.Errors.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(importResult.Errors.ToString(), "Errors", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }
        #endregion

        #region Methods.Ribbon
        /// <summary>
        /// Fills the recent-file buttons from the menu's list and hides the buttons with no entry.
        /// Slots hold at most nine entries, matching the nine biRecentFileNN buttons declared for
        /// this page.
        /// </summary>
        public virtual void RefreshRibbonRecentFiles()
        {
            // Read must come before Count and Get so the buttons reflect the list as it is stored
            // now and not a stale copy.
            nativateRibbonMenu.RecentFiles.Read();

            int itemsCount = nativateRibbonMenu.RecentFiles.Count;
            // The cap of nine is needed: the slot lookup below only covers indexes 0 to 8, so a
            // tenth entry would leave button null and the property sets would throw.
            if (itemsCount > 9) itemsCount = 9;

            for (int index = 0; index < itemsCount; index++)
            {
                RibbonButton button = null;
                TextBlock title = null;
                TextBlock details = null;
                Grid image = null;

                // Maps the slot index to its button, title label, path label and icon grid; each
                // slot has its own set of four named controls.
                if (index == 0)
                {
                    button = this.biRecentFile01;
                    title = this.biRecentFile01TitleLabel;
                    details = this.biRecentFile01Label;
                    image = this.gridRecentFiles01Image;
                }
                else if (index == 1)
                {
                    button = this.biRecentFile02;
                    title = this.biRecentFile02TitleLabel;
                    details = this.biRecentFile02Label;
                    image = this.gridRecentFiles02Image;
                }
                else if (index == 2)
                {
                    button = this.biRecentFile03;
                    title = this.biRecentFile03TitleLabel;
                    details = this.biRecentFile03Label;
                    image = this.gridRecentFiles03Image;
                }
                else if (index == 3)
                {
                    button = this.biRecentFile04;
                    title = this.biRecentFile04TitleLabel;
                    details = this.biRecentFile04Label;
                    image = this.gridRecentFiles04Image;
                }
                else if (index == 4)
                {
                    button = this.biRecentFile05;
                    title = this.biRecentFile05TitleLabel;
                    details = this.biRecentFile05Label;
                    image = this.gridRecentFiles05Image;
                }
                else if (index == 5)
                {
                    button = this.biRecentFile06;
                    title = this.biRecentFile06TitleLabel;
                    details = this.biRecentFile06Label;
                    image = this.gridRecentFiles06Image;
                }
                else if (index == 6)
                {
                    button = this.biRecentFile07;
                    title = this.biRecentFile07TitleLabel;
                    details = this.biRecentFile07Label;
                    image = this.gridRecentFiles07Image;
                }
                else if (index == 7)
                {
                    button = this.biRecentFile08;
                    title = this.biRecentFile08TitleLabel;
                    details = this.biRecentFile08Label;
                    image = this.gridRecentFiles08Image;
                }
                else if (index == 8)
                {
                    button = this.biRecentFile09;
                    title = this.biRecentFile09TitleLabel;
                    details = this.biRecentFile09Label;
                    image = this.gridRecentFiles09Image;
                }

                // The global DisplayRecentFileInDesigner event lets outside code change the
                // display name, the file name or visibility of an entry before it is shown. The
                // button's visibility comes from eventArgs.Visible, so a hidden entry still takes
                // up one of the nine slots.
                var eventArgs = StiOptions.Engine.GlobalEvents.InvokeDisplayRecentFileInDesigner(nativateRibbonMenu.designerControl, nativateRibbonMenu.RecentFiles.Get(index));
                button.Visibility = eventArgs.Visible ? Visibility.Visible : Visibility.Collapsed;
                button.ToolTip = eventArgs.FileName.StartsWith("cloud") ? $"Stimulsoft {StiLocalization.Get("Cloud", "Cloud")}" : eventArgs.FileName;
                // The Tag keeps the raw recent-file entry, not the possibly changed event args,
                // and biRecentFile_Click reads it back to open the file.
                button.Tag = nativateRibbonMenu.RecentFiles.Get(index);
                title.Text = eventArgs.DisplayName;
                // Local files show their folder under the title; for example
                // "C:\Reports\Sales.mrt" gives "C:\Reports". Cloud entries show the cloud label
                // because their key is not a real path.
                details.Text = eventArgs.FileName.StartsWith("cloud") ? $"Stimulsoft {StiLocalization.Get("Cloud", "Cloud")}" : System.IO.Path.GetDirectoryName(eventArgs.FileName);
                // The grid is cleared before the new icon is added, so calling this method again
                // does not stack icons.
                image.Children.Clear();
                Image css = Helpers.StiScaleIconHelper.GetScaleImage((eventArgs.FileName.StartsWith("cloud") ? "Images/Native/ReportCloudFile" : "Images/Native/ReportFile"), 32, 32);
                image.Children.Add(css);
            }

            // Hides the slots past the last entry. With four recent files, indexes 0 to 3 were
            // filled above and this loop collapses buttons 5 to 9, so entries removed since an
            // earlier refresh vanish. With nine or more files the loop does nothing.
            for (int index = itemsCount; index < 9; index++)
            {
                RibbonButton b = null;
                if (index == 0) b = this.biRecentFile01;
                if (index == 1) b = this.biRecentFile02;
                if (index == 2) b = this.biRecentFile03;
                if (index == 3) b = this.biRecentFile04;
                if (index == 4) b = this.biRecentFile05;
                if (index == 5) b = this.biRecentFile06;
                if (index == 6) b = this.biRecentFile07;
                if (index == 7) b = this.biRecentFile08;
                if (index == 8) b = this.biRecentFile09;

                b.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // The menu caption is reused as the group header, so "&" access-key markers and a
            // trailing "..." are stripped from it.
            groupCreateNewReport.Header = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
            biRecentTitle.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
            biOpenTitle.Text = StiLocalization.Get("ReportOpen", "Browse");
            biCloudTitle.Text = $"Stimulsoft {StiLocalization.Get("Cloud", "Cloud")}";
            biImportTitle.Text = StiLocalization.Get("ReportOpen", "Import");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Closes the application menu, then opens the entry stored in the button's Tag by
        /// RefreshRibbonRecentFiles. The handler is async void, so the menu is already closed while
        /// the file loads.
        /// </summary>
        private async void biRecentFile_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            var file = (sender as RibbonButton).Tag as StiRecentFile;
            await StiCloudActions.Native.MainMenu.InvokeRecentFileAsync(nativateRibbonMenu.designerControl, file);
        }
        /// <summary>
        /// Selects the recent-files section. Recent and import toggle by IsChecked, and only one of
        /// the three panels stays visible.
        /// </summary>
        private void biRecent_Click(object sender, RoutedEventArgs e)
        {
            this.biRecent.IsChecked = true;
            this.biImport.IsChecked = false;

            this.recentPanel2010.Visibility = Visibility.Visible;
            this.importPanel2010.Visibility = Visibility.Collapsed;
            this.cloudPanel2010.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Selects the import section, showing the panel with the per-format import buttons.
        /// </summary>
        private void biImport_Click(object sender, RoutedEventArgs e)
        {
            this.biRecent.IsChecked = false;
            this.biImport.IsChecked = true;

            this.recentPanel2010.Visibility = Visibility.Collapsed;
            this.importPanel2010.Visibility = Visibility.Visible;
            this.cloudPanel2010.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Unchecks the recent and import toggles and shows the cloud panel. The open dialog
        /// appears only while a cloud account is signed in; without one, only the panel switch
        /// happens.
        /// </summary>
        private void biCloud_Click(object sender, RoutedEventArgs e)
        {
            this.biRecent.IsChecked = false;
            this.biImport.IsChecked = false;

            this.recentPanel2010.Visibility = Visibility.Collapsed;
            this.importPanel2010.Visibility = Visibility.Collapsed;
            this.cloudPanel2010.Visibility = Visibility.Visible;

            if (StiAccountSettings.CurrentAccount != null)
            {
                // The dialog is placed at a fixed offset from the owner window's top-left corner
                // in screen coordinates, and it gets the window's native handle as its owner.
                var window = StiWindowHelper.FindWindow(this);
                var point = window.PointToScreen(new Point(0, 0));
                double left = point.X + 385;
                double top = point.Y + 100;
                var windowHandle = new WindowInteropHelper(window).Handle;

                var h = StiAccountSettings.CurrentAccount.GetCloudOpenWindow();
                // ShowDialog returns a nullable bool, so only an explicit true counts as a
                // confirmed choice; false or null leaves the designer untouched.
                if (h.ShowDialog(windowHandle, left, top) == true)
                {
                    var report = h.Report as StiReport;
                    // Both a non-empty item key and a report of type StiReport are required. If
                    // either is missing, nothing is loaded and the menu stays open.
                    if (!string.IsNullOrEmpty(h.ReportItemKey) && report != null)
                    {
                        // The report key is cleared and ReportNeverSaved is set to false before
                        // the cloud item key is stored, so the designer sees the report as a saved
                        // cloud item and not a new local file.
                        nativateRibbonMenu.designerControl.ReportKey = null;
                        nativateRibbonMenu.designerControl.Report = report;
                        nativateRibbonMenu.designerControl.ReportNeverSaved = false;
                        nativateRibbonMenu.designerControl.ReportItemKey = h.ReportItemKey;
                        nativateRibbonMenu.designerControl.ReportFileName = report.ReportFile;
                        nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

                        // This key format is what RefreshRibbonRecentFiles detects with
                        // StartsWith("cloud") to show the cloud label and icon for the entry.
                        var key = $"cloud\\{h.ReportItemKey}\\{report.ReportFile}";
                        nativateRibbonMenu.RecentFiles.Add(key, null);
                        // The window title becomes "<report file> - <localized designer title>".
                        nativateRibbonMenu.designerControl.Parameters.NavigatorEmptyWindow.WindowTitle = $"{report.ReportFile} - {StiLocalization.Get("FormDesigner", "title")}";
                    }
                }
            }
        }
        /// <summary>
        /// Closes the menu and hands the usual open-report action to the designer; file choice and
        /// loading happen in that action.
        /// </summary>
        private void biOpen_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.MainMenu.InvokeReportOpen(nativateRibbonMenu.designerControl);
        }
        /// <summary>
        /// Imports one foreign report format. The menu closes first, and a true result from
        /// TestReportSave stops the import before any dialog opens. A missing import delegate also
        /// stops it quietly.
        /// </summary>
        private void biActiveReports_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportActiveReports == null)
                return;

            // The WinForms dialog is disposed by using, so it is released even if an import
            // throws.
            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "ActiveReports file (*.rpx)|*.rpx";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A file read error or an exception thrown by the importer is shown through
                    // the exception provider and does not reach the caller.
                    try
                    {
                        var data = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        var result = StiOptions.Designer.MainMenu.ImportActiveReports(data);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as the other import handlers, only with its own delegate and file filter.
        /// </summary>
        private void biComponentOne_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportComponentOneReports == null)
                return;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "ComponentOne Reports file (*.xml)|*.xml";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var data = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        var result = StiOptions.Designer.MainMenu.ImportComponentOneReports(data);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as the other import handlers, for files with the .frx extension passed to the
        /// ImportFastReports delegate.
        /// </summary>
        private void biFastReport_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportFastReports == null)
                return;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "FastReport.Net file (*.frx)|*.frx";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var data = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        var result = StiOptions.Designer.MainMenu.ImportFastReports(data);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as the other import handlers, for .rdl files passed to the
        /// ImportMicrosoftReportingServices delegate.
        /// </summary>
        private void biMicrosoftReportingServices_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices == null)
                return;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "Microsoft Reporting Services file (*.rdl)|*.rdl";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var data = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        var result = StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices(data);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as the other import handlers, for .rst files passed to its import delegate.
        /// </summary>
        private void biReportSharpShooter_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportReportSharpShooter == null)
                return;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "Report Sharp Shooter file (*.rst)|*.rst";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var data = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        var result = StiOptions.Designer.MainMenu.ImportReportSharpShooter(data);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as the other import handlers, for Rich Text Format files passed to the
        /// ImportRtf delegate.
        /// </summary>
        private void biRTF_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportRtf == null)
                return;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "Rich Text Format (*.rtf)|*.rtf";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var data = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        var result = StiOptions.Designer.MainMenu.ImportRtf(data);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as the other import handlers, for .trdx files passed to the
        /// ImportTelerikReports delegate.
        /// </summary>
        private void biTelerikReporting_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportTelerikReports == null)
                return;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "Telerik Reports file (*.trdx)|*.trdx";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var data = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        var result = StiOptions.Designer.MainMenu.ImportTelerikReports(data);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// Like the other import handlers, except that this format needs two files: the chosen .frx
        /// file and a sibling with the same name and the .frt extension.
        /// </summary>
        private void biVisualFoxPro_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (nativateRibbonMenu.designerControl != null && nativateRibbonMenu.designerControl.TestReportSave())
                return;

            if (StiOptions.Designer.MainMenu.ImportVisualFoxPro == null)
                return;

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                openFileDialog.Filter = "Visual FoxPro file (*.frx)|*.frx";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        var frxData = System.IO.File.ReadAllBytes(openFileDialog.FileName);
                        // ChangeExtension turns "C:\R\Inv.frx" into "C:\R\Inv.frt". If that file
                        // is missing, ReadAllBytes throws, the catch below shows the error and
                        // nothing is imported.
                        var frtData = System.IO.File.ReadAllBytes(System.IO.Path.ChangeExtension(openFileDialog.FileName, "frt"));
                        var result = StiOptions.Designer.MainMenu.ImportVisualFoxPro(frxData, frtData);
                        ShowReport(result);
                    }
                    catch (Exception ex)
                    {
                        StiExceptionProvider.Show(ex, false);
                    }
                }
            }
        }
        /// <summary>
        /// This format has no in-process import; the handler only closes the menu and opens a web
        /// page with the system shell.
        /// </summary>
        private void biCrystalReports_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            Process.Start("https://importing-tools.example/Import.CrystalReports");
        }
        /// <summary>
        /// As with the previous handler, this one only closes the menu and opens a web page with
        /// the system shell, with no import in-process.
        /// </summary>
        private void biDevExpress_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            Process.Start("https://importing-tools.example/Import.XtraReports");
        }
        #endregion

        #region Constructror
        /// <summary>
        /// Builds the page for the given ribbon menu. The menu must not be null outside design
        /// mode, because its designer control is read right after it is stored.
        /// </summary>
        public StiNativeMenuItem2013OpenFilesUserControl(StiWpfNativeRibbonMenu nativateRibbonMenu)
        {
            this.InitializeComponent();
            // In design mode the constructor stops right after InitializeComponent, so captions,
            // icons and recent files are not set up and the menu field stays null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Localize touches only this page's own controls, so it can run before the menu field
            // is assigned.
            this.Localize();
            this.nativateRibbonMenu = nativateRibbonMenu;
            // Recent files are filled only when a designer control exists, because each entry's
            // display event receives that control.
            if (nativateRibbonMenu.designerControl != null) this.RefreshRibbonRecentFiles();

            // When the option is off, both the recent toggle and its panel are collapsed. This is
            // independent of the refresh above, which has already filled the buttons.
            if (!StiOptions.Designer.MainMenu.ShowFileRecentFiles)
            {
                biRecent.Visibility = Visibility.Collapsed;
                this.recentPanel2010.Visibility = Visibility.Collapsed;
            }

            // The import toggle is shown only when all seven delegates checked here are set; if
            // any one is null, the whole import section is hidden.
            if ((StiOptions.Designer.MainMenu.ImportActiveReports == null) || (StiOptions.Designer.MainMenu.ImportComponentOneReports == null) ||
                (StiOptions.Designer.MainMenu.ImportFastReports == null) || (StiOptions.Designer.MainMenu.ImportReportSharpShooter == null) ||
                (StiOptions.Designer.MainMenu.ImportRtf == null) || (StiOptions.Designer.MainMenu.ImportTelerikReports == null) ||
                (StiOptions.Designer.MainMenu.ImportVisualFoxPro == null))
            {
                this.biImport.Visibility = Visibility.Collapsed;
            }
            else
                this.biImport.Visibility = Visibility.Visible;

            // The cloud toggle is only made visible here, never hidden, so without an account it
            // keeps the visibility it already has.
            if (StiAccountSettings.CurrentAccount != null)
            {
                this.biCloud.Visibility = Visibility.Visible;
            }

            // Every icon is requested at 32 by 32. The import buttons, including the two that open
            // web pages, share the same ImportFiles image.
            Helpers.StiScaleIconHelper.SetScaleImage(imageRecent, "Images/Ribbon/RecentFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageOpen, "Images/Ribbon/BigOpen", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageImport, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageCloud, "Images/Ribbon/BigCloud", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageActiveReports, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageComponentOne, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageCrystalReports, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageDevExpress, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageFastReport, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageMicrosoftReportingServices, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageReportSharpShooter, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageRTF, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageTelerikReporting, "Images/Ribbon/ImportFiles", 32, 32);
            Helpers.StiScaleIconHelper.SetScaleImage(imageVisualFoxPro, "Images/Ribbon/ImportFiles", 32, 32);
        }
        #endregion
    }
    #endregion
}
