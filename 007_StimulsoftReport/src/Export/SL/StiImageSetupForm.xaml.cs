/*
 * Shows the options dialog for exporting report pages as images and exposes the choices to the
 * caller. comboBoxType picks the image format through CheckState, comboBoxImageType picks colour
 * or grayscale, and cutting edges and resolution are fixed values. As in the spreadsheet dialog,
 * the caller must set ExportService before OK, and the expander states and image type are restored
 * from StiSettings and saved again on close.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.SL;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.Export;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.Export.SL
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiImageSetupForm : StiWindow, IStiExportForm
    {
        #region fields
        /// <summary>
        /// Starts as the generic Image format and is replaced by CheckState based on comboBoxType.
        /// </summary>
        StiExportFormat exportFormat = StiExportFormat.Image;
        private StiExportService exportService;
        /// <summary>
        /// Null until OK succeeds in getting a stream from the export service.
        /// </summary>
        private Stream stream;
        internal StiToolTipService tooltipService;
        #endregion

        #region properties
        public StiExportFormat ExportFormat
        {
            get
            {
                return this.exportFormat;
            }
            set
            {
                this.exportFormat = value;
            }
        }

        public StiExportService ExportService
        {
            get
            {
                return this.exportService;
            }
            set
            {
                this.exportService = value;
            }
        }

        public Stream Stream
        {
            get
            {
                return this.stream;
            }
        }

        public StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
        }

        /// <summary>
        /// Write-only; it passes the total page count on to the page-range control.
        /// </summary>
        public int PagesCount
        {
            set 
            {
                this.pagesRange.SetPagesCount(value);
            }
        }

        public int CurrentPage
        {
            get
            {
                return this.pagesRange.CurrentPage;
            }
            set
            {
                this.pagesRange.CurrentPage = value;
            }
        }

        public bool CutEdges
        {
            // Edge cutting cannot be chosen in this dialog and always reports false.
            get { return false; }
        }

        public int ImageResolution
        {
            // The resolution is fixed at 100 and has no control in this dialog.
            get { return 100; }
        }

        /// <summary>
        /// Maps the position in comboBoxImageType to a colour mode. Any index other than 1 gives
        /// Color.
        /// </summary>
        public StiImageFormat ImageFormat
        {
            get 
            {
                if (this.comboBoxImageType.SelectedIndex == 1)
                {
                    return StiImageFormat.Grayscale;
                }
                return StiImageFormat.Color;
            }
        }

        #endregion

        public StiImageSetupForm()
        {
            InitializeComponent();
            // In the designer, the method returns early, so the help button, tooltips,
            // localization and saved settings are skipped.
            if (StiApplicationHelper.IsInDesignMode) return; 

            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(this.ThisHelpButtonClick);
            this.Unloaded += new RoutedEventHandler(this.thisUnloaded);
            this.tooltipService = new StiToolTipService();

            this.AcceptControl = buttonOk;
            
            this.Localize(); 
            
            // The expander values are saved negated, so both the default and the value read back
            // are negated to restore the real state.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            this.comboBoxImageType.SelectedIndex = StiSettings.GetInt(this.Name, "ImageType", this.comboBoxImageType.SelectedIndex);
            
            // The type handler is attached only after the saved settings have been applied.
            this.comboBoxType.SelectionChanged += new SelectionChangedEventHandler(this.ComboBoxTypeSelectionChanged);
            // The zoom always starts at the fourth entry, because it is not saved between
            // sessions.
            this.comboBoxZoom.SelectedIndex = 3;
        }

        #region Handlers
        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }

        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_images.htm");
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Saves only the expander states and the image type; the format type and zoom are not
            // kept.
            StiSettings.Set(this.Name, "ExportSettings",!this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges",!this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "ImageType",this.comboBoxImageType.SelectedIndex);
            StiSettings.Save();
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.CheckState();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Needs ExportService to have been set by the caller; a null stream closes the dialog
            // without a true DialogResult.
            this.stream = this.exportService.GetFileStream();
            if (this.stream == null)
            {
                this.Close();
                return;
            }
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Handling the key stops Escape from reaching other handlers after the window
                // closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void ComboBoxTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.CheckState();
        }
        #endregion

        #region Methods.override
        private void Localize()
        {
            // The title joins the image-file export name, with "..." removed, and the localized
            // title, with "&" turned into "_".
            this.Title = string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypeImageFile").Replace("...", ""), StiLocalization.Get("Export", "title").Replace("&", "_"));
            this.labelType.Text = StiLocalization.Get("Export", "Type");
            this.labelScale.Text = StiLocalization.Get("Export", "Scale");
            this.labelImageType.Text = StiLocalization.Get("Export", "ImageType");
            this.comboBoxItemColor.Content = StiLocalization.Get("Export", "Color");
            this.comboBoxItemGrayscale.Content = StiLocalization.Get("Export", "ImageGrayscale");

            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");

            this.labelType.ToolTipText = StiLocalization.Get("HelpViewer", "TypeExport");
            this.labelScale.ToolTipText = StiLocalization.Get("HelpViewer", "ScaleImage");
            this.labelImageType.ToolTipText = StiLocalization.Get("HelpViewer", "ImageType");
        }

        private void CheckState()
        {
            // Maps indexes 0 to 3 to Image, Bmp, Gif and Tiff; any other index keeps the current
            // ExportFormat.
            switch (this.comboBoxType.SelectedIndex)
            {
                case 0: ExportFormat = StiExportFormat.Image; break;
                case 1: ExportFormat = StiExportFormat.ImageBmp; break;
                case 2: ExportFormat = StiExportFormat.ImageGif; break;
                case 3: ExportFormat = StiExportFormat.ImageTiff; break;
            }
        }
        #endregion.override
    }
}
