/*
 * Hosts a WPF dialog for spreadsheet (ODS) export. Every option property forwards to the embedded
 * odsExportSetupControl, which also owns loading and saving the user's settings. The constructor
 * loads those settings and this form's Closed handler saves them, so the control's state persists
 * between openings.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf.Export;

namespace Stimulsoft.Report.Export.Wpf
{
    public partial class StiOdsExportSetupForm
    {
        public StiPagesRange PagesRange => this.odsExportSetupControl.PagesRange;

        public bool OpenAfterExport => this.odsExportSetupControl.OpenAfterExport;

        public int CurrentPage
        {
            get
            {
                return this.odsExportSetupControl.CurrentPage;
            }
            set
            {
                this.odsExportSetupControl.CurrentPage = value;
            }
        }

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.odsExportSetupControl.OpenAfterExportVisible;
            }
            set
            {
                this.odsExportSetupControl.OpenAfterExportVisible = value;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.odsExportSetupControl.OpenAfterExportEnabled;
            }
            set
            {
                this.odsExportSetupControl.OpenAfterExportEnabled = value;
            }
        }

        public float Resolution => this.odsExportSetupControl.Resolution;

        public float ImageQuality => this.odsExportSetupControl.ImageQuality;

        private void Localize()
        {
            // The title combines the format name, with any "..." suffix removed, and the localized
            // export title, where '&' becomes the WPF access-key marker '_'.
            this.Title = $"{StiLocalization.Get("Export", "ExportTypeCalcFile").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Setting DialogResult closes the dialog and reports acceptance to the ShowDialog caller.
        /// Handled stops further routing of the click.
        /// </summary>
        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.DialogResult = true;
        }

        public StiOdsExportSetupForm()
        {
            InitializeComponent();
            // In the designer the constructor stops here, so no settings are loaded and no help
            // link or icon is set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Settings are loaded into the embedded control before the form is shown, and
            // This_Closed saves them back through the same control.
            this.odsExportSetupControl.LoadSettings();
            this.HelpUrl = StiHelpProvider.Viewer.ExportsOds;
            this.Icon = StiAppIconHelper.Get();

            Localize();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            this.odsExportSetupControl.SaveSettings();
        }
    }
}
