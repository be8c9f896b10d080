/*
 * A modal WPF window for editing export settings for one report file type. The constructor
 * localizes the window's captions and then builds a setup control for the given type in
 * exportContentPresenter. That control is the window's only shared state. The OK, Cancel and
 * Default handlers and GetExportSettings all use it through IStiExportSettingsControl, so they
 * rely on Build having placed a control there.
 */
namespace Stimulsoft.Report.TaskScheduler.UI.Actions
{
    public sealed partial class StiExportSettingsWindow : Wpf.ControlsV2.StiWindow
    {
        #region Methods
        public void Localize()
        {
            // Every ampersand is removed from each localized string, so a value such as "&Ok" is
            // shown as "Ok".
            Title = Base.Localization.StiLocalization.Get("Export", "title").Replace("&", "");
            // When the constructor runs, Localize is called before Build, so the content is still
            // null and this check skips the nested control. A later call would localize a control
            // that Build has already placed.
            if (this.exportContentPresenter.Content != null)
                ((Report.Export.Wpf.IStiExportSettingsControl)this.exportContentPresenter.Content).Localize();

            buttonOK.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            buttonDefault.Content = Base.Localization.StiLocalization.Get("FormOptions", "Default").Replace("&", "");
        }

        /// <summary>
        /// Each case creates a setup control, switches it to server mode and makes it the
        /// presenter's content. A file type with no case leaves the content unchanged, which is
        /// null for a new window.
        /// </summary>
        private void Build(Base.StiFileType fileType)
        {
            switch (fileType)
            {
                case Base.StiFileType.Pdf:
                    var pdfSetupControl = new Wpf.Export.StiPdfExportSetupControl();
                    pdfSetupControl.EnableServerMode();
                    exportContentPresenter.Content = pdfSetupControl;
                    break;

                // The Xps and PowerPoint2007 cases use the same StiXpsExportSetupControl class and
                // differ only in the ExportFormat they assign.
                case Base.StiFileType.Xps:
                    var xpsSetupControl = new Wpf.Export.StiXpsExportSetupControl();
                    xpsSetupControl.EnableServerMode();
                    xpsSetupControl.ExportFormat = Report.StiExportFormat.Xps;
                    exportContentPresenter.Content = xpsSetupControl;
                    break;

                case Base.StiFileType.PowerPoint2007:
                    var pptx2007SetupControl = new Wpf.Export.StiXpsExportSetupControl();
                    pptx2007SetupControl.EnableServerMode();
                    pptx2007SetupControl.ExportFormat = Report.StiExportFormat.PowerPoint2007;
                    exportContentPresenter.Content = pptx2007SetupControl;
                    break;

                case Base.StiFileType.Html:
                    var htmlSetupControl = new Wpf.Export.StiHtmlGroupExportSetupControl();
                    htmlSetupControl.EnableServerMode();
                    exportContentPresenter.Content = htmlSetupControl;
                    break;

                case Base.StiFileType.Text:
                    var textSetupControl = new Wpf.Export.StiTxtExportSetupControl();
                    textSetupControl.EnableServerMode();
                    exportContentPresenter.Content = textSetupControl;
                    break;

                case Base.StiFileType.Rtf:
                    var rtfSetupControl = new Wpf.Export.StiRtfExportSetupControl();
                    rtfSetupControl.EnableServerMode();
                    exportContentPresenter.Content = rtfSetupControl;
                    break;

                case Base.StiFileType.Word2007:
                    var wordSetupControl = new Wpf.Export.StiWord2007ExportSetupControl();
                    wordSetupControl.EnableServerMode();
                    exportContentPresenter.Content = wordSetupControl;
                    break;

                case Base.StiFileType.Odt:
                    var odtSetupControl = new Wpf.Export.StiOdtExportSetupControl();
                    odtSetupControl.EnableServerMode();
                    exportContentPresenter.Content = odtSetupControl;
                    break;

                case Base.StiFileType.Excel2007:
                    var xlsxSetupControl = new Wpf.Export.StiExcelGroupExportSetupControl();
                    xlsxSetupControl.EnableServerMode();
                    exportContentPresenter.Content = xlsxSetupControl;
                    break;

                case Base.StiFileType.Ods:
                    var odsSetupControl = new Wpf.Export.StiOdsExportSetupControl();
                    odsSetupControl.EnableServerMode();
                    exportContentPresenter.Content = odsSetupControl;
                    break;

                // Dif, Csv, Dbf, Json and Xml all share one data-group setup control. The variable
                // name difSetupControl covers all five types.
                case Base.StiFileType.Dif:
                case Base.StiFileType.Csv:
                case Base.StiFileType.Dbf:
                case Base.StiFileType.Json:
                case Base.StiFileType.Xml:
                    var difSetupControl = new Wpf.Export.StiDataGroupExportSetupControl();
                    difSetupControl.EnableServerMode();
                    exportContentPresenter.Content = difSetupControl;
                    break;

                case Base.StiFileType.Image:
                    var imageSetupControl = new Wpf.Export.StiImageGroupExportSetupControl();
                    imageSetupControl.EnableServerMode();
                    exportContentPresenter.Content = imageSetupControl;
                    break;
            }
        }

        /// <summary>
        /// Returns a configured settings object.
        /// </summary>
        public Report.Export.StiExportSettings GetExportSettings()
        {
            // The null-conditional call returns null when there is no content or the content does
            // not implement IStiExportSettingsControl. Callers must handle a null result.
            return (this.exportContentPresenter.Content as Report.Export.Wpf.IStiExportSettingsControl)?.GetExportSettings();
        }
        #endregion

        #region Handlers
        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marking the routed event as handled stops it from bubbling to parent elements.
            e.Handled = true;
            ((Report.Export.Wpf.IStiExportSettingsControl)this.exportContentPresenter.Content).SaveSettings();
            // SaveSettings runs first, so the control's values are stored before DialogResult is
            // set to true. For a window opened with ShowDialog, setting it to true closes the
            // window and returns true.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            // No DialogResult is set before closing, so a ShowDialog call returns false and the
            // settings are not saved.
            Close();
        }

        private void ButtonDefault_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // This resets the control's values, but the window stays open so the user can still
            // confirm or cancel.
            e.Handled = true;
            ((Report.Export.Wpf.IStiExportSettingsControl)this.exportContentPresenter.Content).ResetSettings();
        }
        #endregion

        public StiExportSettingsWindow(Base.StiFileType fileType)
        {
            InitializeComponent();

            // In the designer, the constructor returns early, so no localization happens and no
            // setup control is built.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            Localize();
            Build(fileType);
        }
    }
}
