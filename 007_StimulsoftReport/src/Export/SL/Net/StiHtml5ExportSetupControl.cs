/*
 * Shows the HTML5 export options and turns the raw control state into export values. Continuous
 * pages and archive compression come straight from checkboxes, the image format is mapped from the
 * combo box index, and the image quality is parsed from the text of the selected item. The
 * constructor hooks Unloaded so the tooltip service is cleaned, then localizes the labels and
 * tooltips.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using System.Drawing.Imaging;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiHtml5ExportSetupControl : UserControl
    {
        internal StiToolTipService tooltipService;

        public StiHtml5ExportSetupControl()
        {
            this.InitializeComponent();
            this.tooltipService = new StiToolTipService();            
            this.Unloaded += new RoutedEventHandler(thisUnloaded);
            this.Localize();
        }

        public bool ContinuousPages
        {
            get
            {
                return this.checkBoxContinuousPages.IsChecked;
            }
        }

        public ImageFormat ImageFormat
        {
            get
            {
                // Index 0 gives Jpeg, 1 gives Gif and 2 gives Bmp; every other index, including -1
                // when nothing is selected, falls through to Png.
                switch (this.comboBoxImageFormat.SelectedIndex)
                {
                    case 0: return ImageFormat.Jpeg;
                    case 1: return ImageFormat.Gif;
                    case 2: return ImageFormat.Bmp;
                    default: return ImageFormat.Png;
                }
            }
        }

        public float ImageQuality
        {
            get
            {
                // The quality is read from the selected item's text, so an item showing "90"
                // yields 90f. If the text does not parse, TryParse leaves 0 and 0 is returned. The
                // cast requires the selected item to be a StiComboBoxItem.
                int quality = 0;                
                int.TryParse(((StiComboBoxItem)comboBoxImageQuality.SelectedItem).Content.ToString(), out quality);
                return quality;
            }
        }

        internal bool CompressToArchive
        {
            get
            {
                return this.checkBoxCompressToArchive.IsChecked;
            }
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }

        private void Localize()
        {
            // Only the image format and image quality labels have ampersands replaced with
            // underscores; the resolution label and the checkbox captions keep the localized text
            // unchanged.
            this.labelImageFormat.Text = StiLocalization.Get("Export", "ImageFormat").Replace("&", "_");
            this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality").Replace("&", "_");
            this.labelResolution.Text = StiLocalization.Get("Export", "ImageResolution");
            this.checkBoxContinuousPages.Content = StiLocalization.Get("Export", "ContinuousPages");
            this.checkBoxCompressToArchive.Content = StiLocalization.Get("Export", "CompressToArchive");
                        
            this.labelResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
            this.labelImageQuality.ToolTipText = StiLocalization.Get("HelpViewer", "ImageQuality");
            this.labelImageFormat.ToolTipText = StiLocalization.Get("HelpViewer", "ImageFormat");
            this.checkBoxContinuousPages.ToolTipText = StiLocalization.Get("HelpViewer", "ContinuousPages");
            this.checkBoxCompressToArchive.ToolTipText = StiLocalization.Get("HelpViewer", "CompressToArchive");            
        }
    }
}
