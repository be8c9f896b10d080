using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Check;
using Stimulsoft.Controls.Wpf.Designer;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign;
using System;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Stimulsoft.Report.WpfDesign.Check
{
    [DesignTimeVisible(false)]
    public partial class StiChecksViewerWindow : StiWindow
    {
        #region Fields
        private StiReport report = null;
        private string fileName = null;
        private string safeFileName = null;
        private bool isReportChecker = false;
        private bool firstActivateWindow = true;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiHint.CreateHint(StiLocalization.Get("Report", "ReportChecker"));
            this.textBlockSettings.Text = StiLocalization.Get("Export", "Settings");
            this.textBlockCheckTheReport.Text = StiLocalization.Get("MainMenu", "menuCheckIssues").Replace("&", "").Replace("...", "");
        }

        private void InitImages()
        {
            this.buttonReportOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToInteractiveImage();
            this.buttonReportSave.Content = StiControlsWpfImages.Actions.SaveFile().ToInteractiveImage();

            StiControlsWpfImages.InitInteractiveImage(StiDesignerWpfImages.Actions.Properties(), this.imageProperties);
        }

        private void CheckStates()
        {
            this.buttonCheckTheReport.IsEnabled = report != null;
            this.buttonReportSave.IsEnabled = fileName != null;
            if (!string.IsNullOrEmpty(fileName)) this.Title = $"{Path.GetFileName(fileName)} - {StiLocalization.Get("Report", "ReportChecker")}";
            else this.Title = StiLocalization.Get("Report", "ReportChecker");
        }

        private void BuildChecks()
        {
            this.buttonCheckTheReport.IsEnabled = false;
            this.checkStatusControl.BuildChecks(report);
            this.buttonCheckTheReport.IsEnabled = true;
        }
        #endregion

        #region Events
        private void WindowActivated(object sender, EventArgs e)
        {
            if (firstActivateWindow)
            {
                firstActivateWindow = false;
                if (report != null)
                {
                    buttonReportOpen.IsEnabled = false;
                    buttonReportSave.IsEnabled = false;
                    BuildChecks();
                }
            }
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void buttonCheckTheReportClick(object sender, RoutedEventArgs e)
        {
            BuildChecks();
        }

        private void buttonReportOpenClick(object sender, RoutedEventArgs e)
        {
            if (report != null && isReportChecker && checkStatusControl.IsReportChanged)
            {
                var result = StiMessageBox.Show(this, string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), safeFileName), "ReportChecker", MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        checkStatusControl.IsReportChanged = false;
                        report.Save(report.ReportFile);
                    }
                    catch (Exception ex)
                    {
#if !SERVER
                        StiWpfExceptionProvider.Show(ex, null);
#endif
                    }
                }
            }

            using (var openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                openFileDialog.Filter = Stimulsoft.Report.SaveLoad.StiSLService.GetReportFilters(Stimulsoft.Report.SaveLoad.StiSLActions.Load);
                openFileDialog.Title = StiLocalization.Get("MainMenu", "menuFileReportOpen").Replace("&", "").Replace("...", "");
                openFileDialog.RestoreDirectory = true;
                if ((openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && !string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    checkStatusControl.IsReportChanged = false;
                    if (report == null)
                    {
                        report = new StiReport();
                    }
                    try
                    {
                        report.Load(openFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        StiWpfExceptionProvider.Show(ex);
                        return;
                    }
                    fileName = openFileDialog.FileName;
                    safeFileName = openFileDialog.SafeFileName;
                    CheckStates();
                    BuildChecks();
                }
            }
        }

        private void buttonReportSaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                checkStatusControl.IsReportChanged = false;
                report.Save(fileName);
                CheckStates();
            }
            catch (Exception ex)
            {
#if !SERVER
                StiWpfExceptionProvider.Show(ex);
#endif
            }
        }

        private void buttonSettingsClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var checkSettings = new StiCheckSettingsWindow();
                if (report != null && report.Designer != null)
                    checkSettings.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
                checkSettings.ShowDialog();
            }
            catch (Exception ex)
            {
#if !SERVER
                StiWpfExceptionProvider.Show(ex);
#endif
            }
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            if (report != null && isReportChecker && checkStatusControl.IsReportChanged)
            {
                var result = StiMessageBox.Show(this, string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), safeFileName), "ReportChecker", MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
                if (result == MessageBoxResult.Cancel) e.Cancel = true;
                else if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        report.Save(report.ReportFile);
                    }
                    catch (Exception ex)
                    {
#if !SERVER
                        StiWpfExceptionProvider.Show(ex);
#endif
                    }
                }
            }
        }
        #endregion

        #region Constructors
        public StiChecksViewerWindow(StiReport report)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.checkStatusControl.DesignerControl = report?.Designer?.DesignerControl as StiWpfDesignerControl;

            InitImages();
            HelpUrl = StiHelpProvider.Designer.ReportChecker;
            this.checkStatusControl.toolStripError.Visibility = Visibility.Collapsed;

            this.report = report;
            if (report == null) isReportChecker = true;

            Localize();
            CheckStates();
        }
        #endregion
    }
}
