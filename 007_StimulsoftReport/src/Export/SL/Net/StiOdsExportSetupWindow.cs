/*
 * Silverlight dialog that collects options for an ODS spreadsheet export: a page range, an image
 * resolution and an image quality. InitializeComponent loads the XAML and binds the named controls
 * to the fields, so it must run before Localize or any property touches them. OK sets DialogResult
 * to true, and the caller then reads PagesRange, CurrentPage and ImageQuality. Window_Closed saves
 * the expander states and the chosen resolution to StiSettings.
 */
namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiOdsExportSetupWindow : Stimulsoft.Controls.SL.StiWindow
    {
        internal Stimulsoft.Report.SL.Helpers.StiToolTipService tooltipService;
        internal StiPagesRangeControl pagesRange;
        internal Stimulsoft.Controls.SL.Expander expanderExportSettings;
        internal Stimulsoft.Controls.SL.StiTextBlockInfo labelImageResolution;
        internal Stimulsoft.Controls.SL.StiComboBox comboBoxImageResolution;
        internal Stimulsoft.Controls.SL.StiTextBlockInfo labelImageQuality;
        internal Stimulsoft.Controls.SL.StiComboBox comboBoxImageQuality;
        internal Stimulsoft.Controls.SL.StiButton buttonOk;
        internal Stimulsoft.Controls.SL.StiButton buttonCancel;
        /// <summary>
        /// Guards InitializeComponent so the XAML is loaded and the fields are bound only once per
        /// instance.
        /// </summary>
        private bool _contentLoaded;

        internal Stimulsoft.Report.Export.StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
        }

        public int CurrentPage
        {
            get
            {
                return pagesRange.CurrentPage;
            }

            set
            {
                pagesRange.CurrentPage = value;
            }
        }

        public float ImageQuality
        {
            get
            {
                int quality;
                // A value that is not an integer makes TryParse leave quality at 0, so the
                // property returns 0f; content "75" yields 75f. The cast throws if SelectedItem is
                // not a StiComboBoxItem.
                int.TryParse(((Stimulsoft.Controls.SL.StiComboBoxItem)comboBoxImageQuality.SelectedItem).Content.ToString(), out quality);
                return quality;
            }
        }

        private void Localize()
        {
            expanderExportSettings.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Export", "Settings");
            labelImageQuality.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Export", "ImageQuality");
            labelImageResolution.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Export", "ImageResolution");
            // Builds "<export type> - <title>". The export type has "..." removed, and "&" in the
            // title becomes "_".
            this.Title = string.Format("{0} - {1}", Stimulsoft.Base.Localization.StiLocalization.Get("Export", "ExportTypeCalcFile").Replace("...", string.Empty), Stimulsoft.Base.Localization.StiLocalization.Get("Export", "title").Replace("&", "_"));
            buttonOk.Content = Stimulsoft.Base.Localization.StiLocalization.GetEx("Buttons", "Ok");
            buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.GetEx("Buttons", "Cancel");
            labelImageResolution.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("HelpViewer", "ImageResolution");
            labelImageQuality.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("HelpViewer", "ImageQuality");
        }

        private void thisUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cleanup is tied to Unloaded, so it runs when the window leaves the visual tree.
            tooltipService.Clean();
        }

        private void ThisHelpButtonClick(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_spreadsheets_ods.htm");
        }

        private void buttonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only this path sets DialogResult to true. Cancel and Escape close the window without
            // setting it.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Each flag is stored as the negation of IsExpanded, so true means the section was
            // collapsed. Image quality is not saved, and the resolution is stored as the selected
            // item's ToString text.
            Stimulsoft.Report.StiSettings.Set(this.Name, "ExportSettings", !expanderExportSettings.IsExpanded);
            Stimulsoft.Report.StiSettings.Set(this.Name, "PagesRanges", !pagesRange.expander.IsExpanded);
            Stimulsoft.Report.StiSettings.Set(this.Name, "ImageResolution", comboBoxImageResolution.SelectedItem.ToString());
            Stimulsoft.Report.StiSettings.Save();
        }

        private void ChildWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                // The key is marked handled before closing so Escape is not processed further up
                // the tree.
                e.Handled = true;
                this.Close();
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Stimulsoft.Report.Viewer.SL;component/Export/Net/StiOdsExportSetupWindow.xaml", System.UriKind.Relative));
            this.pagesRange = ((StiPagesRangeControl)(this.FindName("pagesRange")));
            this.expanderExportSettings = ((Stimulsoft.Controls.SL.Expander)(this.FindName("expanderExportSettings")));
            this.labelImageResolution = ((Stimulsoft.Controls.SL.StiTextBlockInfo)(this.FindName("labelImageResolution")));
            this.comboBoxImageResolution = ((Stimulsoft.Controls.SL.StiComboBox)(this.FindName("comboBoxImageResolution")));
            this.labelImageQuality = ((Stimulsoft.Controls.SL.StiTextBlockInfo)(this.FindName("labelImageQuality")));
            this.comboBoxImageQuality = ((Stimulsoft.Controls.SL.StiComboBox)(this.FindName("comboBoxImageQuality")));
            this.buttonOk = ((Stimulsoft.Controls.SL.StiButton)(this.FindName("buttonOk")));
            this.buttonCancel = ((Stimulsoft.Controls.SL.StiButton)(this.FindName("buttonCancel")));
        }
    }
}
