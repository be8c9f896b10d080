/*
 * Hosts one format-specific export settings control inside a dialog and relays the dialog's
 * buttons to it. Build picks the control from the requested file type, switches it to server mode
 * and loads its stored settings. Callers can then push a StiExportSettings object into it with
 * SetExportSettings and, after the dialog closes, read the result back with GetExportSettings. OK
 * saves the control's settings and sets DialogResult to true, Cancel closes without doing so, and
 * Restore Defaults resets the control in place. Every method works through
 * exportContentPresenter.Content, the only state they share.
 */
using Stimulsoft.Base;

using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.Export;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Export.Wpf;

using Stimulsoft.Report.Export;

namespace Stimulsoft.TaskScheduler.UI.Actions
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiExportSettingsWindow : StiWindow
    {
        public StiExportSettingsWindow(StiFileType fileType)
        {
            InitializeComponent();
            // In the designer, localization and control creation are skipped, leaving just the
            // XAML layout.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            // Localize runs before Build, so at this point only the window's own texts are set;
            // the hosted control is localized only if Localize is called again later.
            Localize();
            Build(fileType);
        }
        #region Methods
        /// <summary>
        /// Localize form.
        /// </summary>
        public void Localize()
        {
            // Any '&' in the localized text is removed, while the Restore Defaults text below is
            // used exactly as returned.
            this.Title = StiLocalization.Get("Export", "title").Replace("&", "");

            // Content is null on the first call from the constructor because Build has not yet
            // placed a control; the cast assumes the hosted control implements
            // IStiExportSettingsControl.
            if (this.exportContentPresenter.Content != null)
            {
                ((IStiExportSettingsControl)this.exportContentPresenter.Content).Localize();
            }

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.buttonDefault.Content = StiLocalization.Get("Buttons", "RestoreDefaults");
        }


        /// <summary>
        /// Build form for exports.
        /// </summary>
        private void Build(StiFileType fileType)
        {
            // Each file type maps to one setup control. A type not listed leaves Content
            // unchanged, which is null during construction, and the interface block below then
            // does nothing.
            switch (fileType)
            {
                case StiFileType.Pdf:
                    exportContentPresenter.Content = new StiPdfExportSetupControl();
                    break;

                case StiFileType.Xps:
                    // Xps has no control of its own: the PowerPoint setup control is reused with
                    // ExportFormat set to Xps, while the PowerPoint case sets Ppt2007.
                    this.exportContentPresenter.Content = new StiPptExportSetupControl() { ExportFormat = StiExportFormat.Xps };
                    break;

                case StiFileType.PowerPoint:
                    this.exportContentPresenter.Content = new StiPptExportSetupControl() { ExportFormat = StiExportFormat.Ppt2007 };
                    break;

                case StiFileType.Html:
                    var contentHtm = new StiHtmlGroupExportSetupControl();
                    // The HTML group control is switched to scheduler mode before it is shown.
                    contentHtm.ActivateSchedulerMode();
                    this.exportContentPresenter.Content = contentHtm;
                    break;

                case StiFileType.Text:
                    this.exportContentPresenter.Content = new StiTxtExportSetupControl();
                    break;

                case StiFileType.RichText:
                    this.exportContentPresenter.Content = new StiRtfExportSetupControl();
                    break;

                case StiFileType.Word:
                    this.exportContentPresenter.Content = new StiWordExportSetupControl();
                    break;

                case StiFileType.OpenDocumentWriter:
                    this.exportContentPresenter.Content = new StiOdtExportSetupControl();
                    break;

                case StiFileType.Excel:
                    this.exportContentPresenter.Content = new StiExcelGroupExportSetupControl();
                    break;

                case StiFileType.OpenDocumentCalc:
                    this.exportContentPresenter.Content = new StiOdsExportSetupControl();
                    break;

                case StiFileType.Data:
                // These five data formats share one data group control.
                case StiFileType.Csv:
                case StiFileType.Dbf:
                case StiFileType.Sylk:
                case StiFileType.Dif:
                    this.exportContentPresenter.Content = new StiDataGroupExportSetupControl();
                    break;

                case StiFileType.Image:
                    var contentImage = new StiImageGroupExportSetupControl();
                    // The image control gets extra margin: 12 on the left and right and 6 on top.
                    contentImage.Margin = new Thickness(12, 6, 12, 0);
                    this.exportContentPresenter.Content = contentImage;
                    break;
            }

            // Server mode is enabled before LoadSettings, so the stored settings are loaded into a
            // control that is already in that mode.
            var iexportSettingsControl = this.exportContentPresenter.Content as IStiExportSettingsControl;
            if (iexportSettingsControl != null)
            {
                iexportSettingsControl.EnableServerMode();
                iexportSettingsControl.LoadSettings();
            }
        }


        /// <summary>
        /// Sets settings for controls from form.
        /// </summary>
        public void SetExportSettings(StiExportSettings settings)
        {
            // Tests the hosted control's concrete type and passes the settings to that control's
            // InitSettings. The first matching branch wins, and if Content matches none of the
            // types (for example when it is null), the call does nothing.
            if (this.exportContentPresenter.Content is StiHtmlGroupExportSetupControl)
                ((StiHtmlGroupExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiTxtExportSetupControl)
                ((StiTxtExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiRtfExportSetupControl)
                ((StiRtfExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiWordExportSetupControl)
                ((StiWordExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiOdtExportSetupControl)
                ((StiOdtExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiExcelGroupExportSetupControl)
                ((StiExcelGroupExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiOdsExportSetupControl)
                ((StiOdsExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiDataGroupExportSetupControl)
                ((StiDataGroupExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiImageGroupExportSetupControl)
                ((StiImageGroupExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiPptExportSetupControl)
                ((StiPptExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiPptExportSetupControl)
                ((StiPptExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);

            else if (this.exportContentPresenter.Content is StiPdfExportSetupControl)
                ((StiPdfExportSetupControl)this.exportContentPresenter.Content).InitSettings(settings);
        }


        /// <summary>
        /// Gets settings from the form.
        /// </summary>
        public StiExportSettings GetExportSettings()
        {
           // Returns null when no IStiExportSettingsControl is hosted; otherwise the hosted
           // control builds the settings object.
           return  (this.exportContentPresenter.Content as IStiExportSettingsControl)?.GetExportSettings();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Saves the hosted control's settings before setting DialogResult, since setting it to
        /// true closes the modal dialog and makes ShowDialog return true. The cast requires Build
        /// to have placed a control.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ((IStiExportSettingsControl)this.exportContentPresenter.Content).SaveSettings();
            this.DialogResult = true;
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, and SaveSettings is
        /// not called.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void ButtonDefault_Click(object sender, RoutedEventArgs e)
        {
            // Resets only the hosted control; the window stays open, and the cast requires a
            // hosted control.
            e.Handled = true;
            ((IStiExportSettingsControl)this.exportContentPresenter.Content).ResetSettings();
        }
        #endregion
    }
}
