/*
 * Collects PowerPoint (or XPS) export options in a WPF dialog, passing almost every property
 * straight to an embedded setup control. The constructor loads that control's saved settings
 * unless it runs in the designer. The Loaded handler then picks the help link from the chosen
 * format and sets the title, and closing the window saves the settings back. The caller sets
 * ExportFormat before the window is shown and reads the option properties after it closes with
 * DialogResult true.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Export;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Export.Wpf
{
    /// <summary>
    /// Логика взаимодействия для StiPptExportSetupForm.xaml
    /// </summary>
    public partial class StiPptExportSetupForm
    {
        #region Fields
        /// <summary>
        /// Defaults to Ppt2007; it is changed only through the ExportFormat setter and read only in
        /// This_Loaded to choose the help link.
        /// </summary>
        private StiExportFormat exportFormat = StiExportFormat.Ppt2007;
        #endregion

        #region Properties
        public StiExportFormat ExportFormat
        {
            // Write-only: the value is kept here for the help link and also passed to the embedded
            // control so it can match its options to the format.
            set
            {
                this.exportFormat = value;
                this.xpsExportSetupControl.ExportFormat = value;
            }
        }

        public StiPagesRange PagesRange => this.xpsExportSetupControl.PagesRange;

        public bool OpenAfterExport => this.xpsExportSetupControl.OpenAfterExport;

        public int CurrentPage
        {
            get
            {
                return this.xpsExportSetupControl.CurrentPage;
            }
            set
            {
                this.xpsExportSetupControl.CurrentPage = value;
            }
        }

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.xpsExportSetupControl.OpenAfterExportVisible;
            }
            set
            {
                this.xpsExportSetupControl.OpenAfterExportVisible = value;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.xpsExportSetupControl.OpenAfterExportEnabled;
            }
            set
            {
                this.xpsExportSetupControl.OpenAfterExportEnabled = value;
            }
        }

        public System.Drawing.Imaging.ImageFormat ImageFormat => this.xpsExportSetupControl.ImageFormat;

        public float Resolution => this.xpsExportSetupControl.Resolution;

        public float ImageQuality => this.xpsExportSetupControl.ImageQuality;

        public bool ExportRtfTextAsImage => this.xpsExportSetupControl.ExportRtfTextAsImage;

        public bool EmbeddedFonts => this.xpsExportSetupControl.EmbeddedFonts;

        public string EncryptionPassword => this.xpsExportSetupControl.EncryptionPassword;

        public StiImageResolutionMode ImageResolutionMode => this.xpsExportSetupControl.ImageResolutionMode;  
        #endregion

        #region Methods
        private void Localize()
        {
            // Localized captions mark access keys with an ampersand, while WPF uses an underscore,
            // so the marker is swapped.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion
    
        public StiPptExportSetupForm()
        {
            InitializeComponent();

            // In the designer only the XAML layout is built; loading settings, the icon and
            // localization are skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.xpsExportSetupControl.LoadSettings();
            this.Icon = StiAppIconHelper.Get();
            this.Localize();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Only Xps gets the XPS help page; every other format, including the default Ppt2007,
            // gets the PowerPoint page. ExportFormat must be set before the window loads for this
            // to match.
            this.HelpUrl = this.exportFormat == StiExportFormat.Xps
                ? StiHelpProvider.Viewer.ExportsXps
                : StiHelpProvider.Viewer.ExportsPowerPoint;

            // The title always uses the Ppt2007 caption, whatever the format, with its trailing
            // ellipsis removed.
            this.Title = $"{StiLocalization.Get("Export", "ExportTypePpt2007File").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";            
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Runs on every close, including Cancel, so the control's current choices are saved
            // either way.
            this.xpsExportSetupControl.SaveSettings();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Setting DialogResult closes a window opened with ShowDialog and reports true to the
            // caller.
            this.DialogResult = true;
        }
    }
}
