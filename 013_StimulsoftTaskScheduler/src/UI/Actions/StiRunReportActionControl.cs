using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.TaskScheduler.UI.Export;

namespace Stimulsoft.TaskScheduler.UI.Actions
{
    /// <summary>
    /// The editor of a run-report action on the actions tab: the report file (with the password of
    /// an encrypted report and the values of its parameters), the result folder and name, the
    /// format of the result and of the report's dashboards with their export settings, and whether
    /// an existing result is overwritten.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiRunReportActionControl : UserControl, IStiActionControl
    {
        #region Fields
        private StiSchedulerWindow schedulerWindow;
        private StiReportParameterCollection parameters = new StiReportParameterCollection();
        private StiExportSettings exportSettings;
        private StiDashboardExportSettings dbsExportSettings;

        /// <summary>
        /// The result types that the runner writes, in the order of the list.
        /// </summary>
        private static readonly StiFileType[] ResultTypes =
        {
            StiFileType.Pdf, StiFileType.Xps, StiFileType.Pptx, StiFileType.Html5, StiFileType.Text, StiFileType.Rtf,
            StiFileType.Docx, StiFileType.Odt, StiFileType.Xls, StiFileType.Ods, StiFileType.ImagePng, StiFileType.Csv,
            StiFileType.Dbf, StiFileType.Slk, StiFileType.Dif, StiFileType.Cache
        };

        /// <summary>
        /// The formats that the runner exports the dashboards of a report in.
        /// </summary>
        private static readonly StiDashboardExportFormat[] ResultDbsTypes =
        {
            StiDashboardExportFormat.Pdf, StiDashboardExportFormat.Excel, StiDashboardExportFormat.Html,
            StiDashboardExportFormat.Image, StiDashboardExportFormat.StiReport
        };
        #endregion

        #region Constructors
        public StiRunReportActionControl(StiSchedulerWindow schedulerWindow)
        {
            // The window is stored first, because the TextChanged handlers set up by
            // InitializeComponent use it.
            this.schedulerWindow = schedulerWindow;
            this.InitializeComponent();

            foreach (var type in ResultTypes)
                this.comboBoxResultType.Items.Add(type);

            foreach (var type in ResultDbsTypes)
                this.comboBoxResultDbsType.Items.Add(type);

            this.comboBoxResultType.SelectedIndex = 0;
            this.comboBoxResultDbsType.SelectedIndex = 0;

            this.Localize();
            this.DoScaling();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The report file and the result folder must be set; the first one missing is reported on
        /// the actions tab and gets the focus.
        /// </summary>
        public bool Validate()
        {
            if (this.textBoxReport.Text.Trim().Length == 0)
                return this.ShowNotSet(this.textBoxReport, StiLocalization.Get("Scheduler", "LabelReport"));

            if (this.textBoxFolder.Text.Trim().Length == 0)
                return this.ShowNotSet(this.textBoxFolder, StiLocalization.Get("Scheduler", "LabelFolder"));

            return true;
        }

        private bool ShowNotSet(Control control, string name)
        {
            this.schedulerWindow.tabControl.SelectedItem = this.schedulerWindow.tabItemActions;
            this.schedulerWindow.error.Text = string.Format(StiLocalization.Get("Scheduler", "MessagePropertyNotSet"), name);
            this.schedulerWindow.error.Visibility = Visibility.Visible;
            control.Focus();
            return false;
        }

        public void InitData(StiActionItem action)
        {
            var runReportAction = action as StiRunReportActionItem;
            if (runReportAction == null) return;

            this.textBoxReport.Text = runReportAction.Path;
            this.passwordBox.Password = runReportAction.Password ?? string.Empty;
            this.textBoxFolder.Text = runReportAction.Folder;
            this.textBoxResultName.Text = runReportAction.ResultName;
            this.checkBoxOverwrite.IsChecked = runReportAction.OverwriteIfExists;

            if (ResultTypes.Contains(runReportAction.ResultType))
                this.comboBoxResultType.SelectedItem = runReportAction.ResultType;

            if (ResultDbsTypes.Contains(runReportAction.ResultDbsType))
                this.comboBoxResultDbsType.SelectedItem = runReportAction.ResultDbsType;

            // The settings are taken after the formats, whose selection clears them.
            this.parameters = runReportAction.Parameters ?? new StiReportParameterCollection();
            this.exportSettings = runReportAction.ExportSettings;
            this.dbsExportSettings = runReportAction.DbsExportSettings;
        }

        internal void ApplyData(StiRunReportActionItem action)
        {
            action.Path = this.textBoxReport.Text.Trim();
            action.Password = this.passwordBox.Password;
            action.Folder = this.textBoxFolder.Text.Trim();
            action.ResultName = this.textBoxResultName.Text;
            action.OverwriteIfExists = this.checkBoxOverwrite.IsChecked == true;
            action.ResultType = (StiFileType)this.comboBoxResultType.SelectedItem;
            action.ResultDbsType = (StiDashboardExportFormat)this.comboBoxResultDbsType.SelectedItem;
            action.Parameters = this.parameters;

            // Without settings the runner takes the format from the result type.
            action.ExportSettings = this.exportSettings;
            action.ExportFormat = this.exportSettings != null ? this.exportSettings.GetExportFormat() : StiExportFormat.None;
            action.DbsExportSettings = this.dbsExportSettings;
        }

        /// <summary>
        /// The kind of file whose settings the export settings window shows for a result type;
        /// Unknown for a type that has no settings (a rendered document).
        /// </summary>
        private static StiFileType GetSettingsFileType(StiFileType resultType)
        {
            switch (resultType)
            {
                case StiFileType.Pdf: return StiFileType.Pdf;
                case StiFileType.Xps: return StiFileType.Xps;
                case StiFileType.Pptx: return StiFileType.PowerPoint;
                case StiFileType.Html5: return StiFileType.Html;
                case StiFileType.Text: return StiFileType.Text;
                case StiFileType.Rtf: return StiFileType.RichText;
                case StiFileType.Docx: return StiFileType.Word;
                case StiFileType.Odt: return StiFileType.OpenDocumentWriter;
                case StiFileType.Xls: return StiFileType.Excel;
                case StiFileType.Ods: return StiFileType.OpenDocumentCalc;
                case StiFileType.ImagePng: return StiFileType.Image;
                case StiFileType.Csv: return StiFileType.Csv;
                case StiFileType.Dbf: return StiFileType.Dbf;
                case StiFileType.Slk: return StiFileType.Sylk;
                case StiFileType.Dif: return StiFileType.Dif;
                default: return StiFileType.Unknown;
            }
        }

        private static Window GetDbsExportWindow(StiDashboardExportFormat format)
        {
            switch (format)
            {
                case StiDashboardExportFormat.Pdf: return new StiDbsPdfExportWindow();
                case StiDashboardExportFormat.Excel: return new StiDbsExcelExportWindow();
                case StiDashboardExportFormat.Html: return new StiDbsHtmlExportWindow();
                case StiDashboardExportFormat.Image: return new StiDbsImageExportWindow();
                default: return null;
            }
        }

        private void UpdateButtonsState()
        {
            this.buttonExportSettings.IsEnabled = GetSettingsFileType((StiFileType)this.comboBoxResultType.SelectedItem) != StiFileType.Unknown;
            this.buttonDbsExportSettings.IsEnabled = (StiDashboardExportFormat)this.comboBoxResultDbsType.SelectedItem != StiDashboardExportFormat.StiReport;
            this.buttonParameters.IsEnabled = File.Exists(this.textBoxReport.Text.Trim());
        }

        private void Localize()
        {
            this.labelReport.Text = StiLocalization.Get("Scheduler", "LabelReport");
            this.labelPassword.Text = StiLocalization.Get("Password", "lbPasswordSave");
            this.labelFolder.Text = StiLocalization.Get("Scheduler", "LabelFolder");
            this.labelResultName.Text = StiLocalization.Get("Scheduler", "LabelResultName");
            this.labelResultType.Text = StiLocalization.Get("Scheduler", "LabelResultType");
            this.labelResultDbsType.Text = StiLocalization.Get("Scheduler", "LabelResultDashboardType");
            this.checkBoxOverwrite.Content = StiLocalization.Get("Scheduler", "OverwriteIfExists");
            this.buttonParameters.Content = StiLocalization.Get("FormViewer", "Parameters");
        }

        private void DoScaling()
        {
            this.buttonOpenReport.Content = "...";
            this.buttonOpenFolder.Content = StiControlsWpfImages.Ribbon22.Folder().ToImage();
            this.buttonEditResultName.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonExportSettings.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonDbsExportSettings.Content = StiControlsWpfImages.Actions.Edit().ToImage();
        }
        #endregion

        #region Handlers
        private void TextBoxReport_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.schedulerWindow.error.Visibility = Visibility.Hidden;
            this.UpdateButtonsState();
        }

        private void TextBoxFolder_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.schedulerWindow.error.Visibility = Visibility.Hidden;
        }

        private void ButtonOpenReport_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = StiLocalization.Get("FileFilters", "ReportFiles") + "|*.mrt;*.mrz;*.mrx",
                FileName = this.textBoxReport.Text
            };

            if (dialog.ShowDialog(this.schedulerWindow) == true)
            {
                // The parameters belong to the report they were set for.
                if (dialog.FileName != this.textBoxReport.Text)
                    this.parameters = new StiReportParameterCollection();

                this.textBoxReport.Text = dialog.FileName;
            }
        }

        private void ButtonOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = this.textBoxFolder.Text })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    this.textBoxFolder.Text = dialog.SelectedPath;
            }
        }

        private void ButtonParameters_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var window = new StiSetParametersWindow(this.textBoxReport.Text.Trim(), this.parameters.ToList()) { Owner = this.schedulerWindow };
            if (window.ShowDialog() == true)
                this.parameters = window.ReportParameters;
        }

        private void ButtonEditResultName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var window = new StiFileNameWindow(this.textBoxResultName.Text) { Owner = this.schedulerWindow };
            if (window.ShowDialog() == true)
                this.textBoxResultName.Text = window.Text;
        }

        private void ComboBoxResultType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Settings made for another format do not carry over.
            this.exportSettings = null;
            this.UpdateButtonsState();
        }

        private void ComboBoxResultDbsType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dbsExportSettings = null;
            this.UpdateButtonsState();
        }

        private void ButtonExportSettings_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var fileType = GetSettingsFileType((StiFileType)this.comboBoxResultType.SelectedItem);
            if (fileType == StiFileType.Unknown) return;

            var window = new StiExportSettingsWindow(fileType) { Owner = this.schedulerWindow };
            if (this.exportSettings != null)
                window.SetExportSettings(this.exportSettings);

            if (window.ShowDialog() == true)
                this.exportSettings = window.GetExportSettings();
        }

        private void ButtonDbsExportSettings_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var window = GetDbsExportWindow((StiDashboardExportFormat)this.comboBoxResultDbsType.SelectedItem);
            if (window == null) return;

            window.Owner = this.schedulerWindow;
            if (window.ShowDialog() == true)
                this.dbsExportSettings = ((IStiDbsExportWindow)window).GetExportSettings();
        }
        #endregion
    }
}
