/*
 * Shows the HTML export options and exposes them to the exporter. The page-break, archive and
 * embedded-image checkboxes and the export-mode combo box are read directly, while the image
 * format and zoom are fixed values that read no control. EmbeddedImageDataVisible is write-only
 * and lets the owner show or hide the embedded-image checkbox. The constructor localizes the texts
 * and hooks Unloaded to clean the tooltip service.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using System.Drawing.Imaging;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiHtmlExportSetupControl : UserControl
    {
        internal StiToolTipService tooltipService;

        public StiHtmlExportSetupControl()
        {
            this.InitializeComponent();
            this.tooltipService = new StiToolTipService();

            this.Localize();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);
        }

        internal bool AddPageBreaks
        {
            get
            {
                return this.checkBoxAddPageBreaks.IsChecked;
            }
        }

        internal ImageFormat ImageFormat
        {
            get
            {
                // The image format is always Jpeg, whatever the user sees.
                return ImageFormat.Jpeg;
            }
        }

        public float Zoom
        {
            get
            {
                // The zoom is always 1.0 (100%); the scale label is localized, but no control is
                // read here.
                return 1.0f;                
            }
        }

        internal StiHtmlExportMode ExportMode
        {
            get
            {
                // Index 1 gives Frames and index 2 gives Table; 0, -1 and any higher index give
                // Span.
                if (this.comboBoxExportMode.SelectedIndex == 1) return StiHtmlExportMode.Frames;
                else if (this.comboBoxExportMode.SelectedIndex == 2) return StiHtmlExportMode.Table;
                else return StiHtmlExportMode.Span;
            }
        }

        internal bool CompressToArchive
        {
            get
            {
                return this.checkBoxCompressToArchive.IsChecked;
            }
        }

        internal bool UseEmbeddedImages
        {
            get
            {
                // The checkbox is read even while it is collapsed by EmbeddedImageDataVisible,
                // because hiding it does not change IsChecked.
                return this.checkBoxEmbeddedImagesData.IsChecked;
            }
        }

        internal bool EmbeddedImageDataVisible
        {
            set
            {
                // Collapsed removes the checkbox from the layout entirely instead of leaving an
                // empty gap.
                this.checkBoxEmbeddedImagesData.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            // Releases the tooltip service created in the constructor once the control leaves the
            // visual tree.
            this.tooltipService.Clean();
        }

        private void Localize()
        {
            this.labelImageFormat.Text = StiLocalization.Get("Export", "ImageFormat").Replace("&", "_");
            this.labelScale.Text = StiLocalization.Get("Export", "Scale").Replace("&", "_");
            this.labelExportMode.Text = StiLocalization.Get("Export", "ExportMode").Replace("&", "_");
            this.checkBoxCompressToArchive.Content = StiLocalization.Get("Export", "CompressToArchive");
            this.checkBoxEmbeddedImagesData.Content = StiLocalization.Get("Export", "EmbeddedImageData");
            this.checkBoxAddPageBreaks.Content = StiLocalization.Get("Export", "AddPageBreaks").Replace("&", "_");
                        
            this.labelImageFormat.ToolTipText = StiLocalization.Get("HelpViewer", "ImageFormat");
            this.labelScale.ToolTipText = StiLocalization.Get("HelpViewer", "ScaleHtml");
            this.labelExportMode.ToolTipText = StiLocalization.Get("HelpViewer", "ExportMode");
            this.checkBoxCompressToArchive.ToolTipText = StiLocalization.Get("HelpViewer", "CompressToArchive");
            this.checkBoxEmbeddedImagesData.ToolTipText = StiLocalization.Get("HelpViewer", "EmbeddedImageData");
            this.checkBoxAddPageBreaks.ToolTipText = StiLocalization.Get("HelpViewer", "AddPageBreaks");            
        }
    }
}
