/*
 * Dialog that collects settings for exporting a report to image files: output format, page range,
 * colour mode, TIFF compression, dithering and whether to write multiple files. The constructor
 * restores the previous choices from StiSettings under the window name, and Window_Closed writes
 * them back and saves them, so both must use the same keys. CheckState runs on load and whenever
 * the format list changes. It derives ExportFormat from the list position and enables or resets
 * the options that only some formats support. After OK sets DialogResult, the caller reads the
 * results through the properties.
 */
using Stimulsoft.Report.SL;
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.Export.SL.Net
{
	[DesignTimeVisible(false)]
	public partial class StiImageSetupForm : StiWindow
	{
		#region Fields
		/// <summary>
		/// Created only outside design mode and cleaned when the window unloads.
		/// </summary>
		internal StiToolTipService tooltipService;
		#endregion

		#region Properties
		/// <summary>
		/// Starts as BMP, which matches list position 0; CheckState overwrites it from the format
		/// list, and the help button reads it.
		/// </summary>
		private StiExportFormat exportFormat = StiExportFormat.ImageBmp;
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
		
		public StiPagesRange PagesRange
		{
			get
			{
				// Built by the page range control on each read rather than stored in this class.
				return this.pagesRange.GetPagesRange();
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
		
		public bool MultipleFiles
		{
			get
			{
				// CheckState forces this on for every format except TIFF, so it can be false only
				// when TIFF is chosen.
				return this.checkBoxMultipleFiles.IsChecked;
			}
		}
		public bool MultipleFilesEnabled
		{
			get
			{
				return this.checkBoxMultipleFiles.IsEnabled;
			}
			set
			{
				this.checkBoxMultipleFiles.IsEnabled = value;
			}
		}
		
		public bool CutEdges
		{
			get 
			{
				return this.checkBoxCutEdges.IsChecked;
			}
		}

		public int ImageResolution
		{
			get
			{
				// Fixed value; no control on this form changes it.
				return 100; 
			}
		}

		public StiImageFormat ImageFormat
		{
			get 
			{
				// Position 1 is grayscale and position 2 is monochrome; position 0 and any other
				// value, including -1 when nothing is selected, give colour.
				if (this.comboBoxImageType.SelectedIndex == 1)
					return StiImageFormat.Grayscale;

				else if (this.comboBoxImageType.SelectedIndex == 2)
					return StiImageFormat.Monochrome;
				
				else
					return StiImageFormat.Color;
			}
		}

		public bool MonochromeEnabled
		{
			get
			{
				return this.comboBoxItemMonochrome.IsEnabled;
			}
			set
			{
				// Moves a monochrome selection to grayscale before the item is disabled, so a
				// disabled option is never left selected; for example, switching to SVG with
				// Monochrome chosen leaves Grayscale chosen.
				if (!value && this.comboBoxImageType.SelectedIndex == 2)
					this.comboBoxImageType.SelectedIndex = 1;
				this.comboBoxItemMonochrome.IsEnabled = value;
			}
		}

        public bool TiffCompressionSchemeEnabled
        {
            get 
            {
                return this.cbTiffCompressionScheme.IsEnabled;
            }
            set 
            {
                this.cbTiffCompressionScheme.IsEnabled = value;
                // Turning this off resets the choice to position 0, which the
                // TiffCompressionScheme getter reads as Default.
                if (!value)
                    this.cbTiffCompressionScheme.SelectedIndex = 0;
            }
        }

        public StiTiffCompressionScheme TiffCompressionScheme
        {
            get
            {
                // Positions 1 to 5 map to CCITT3, CCITT4, LZW, Rle and None in that order;
                // position 0 or anything outside that range gives Default.
                if (this.cbTiffCompressionScheme.SelectedIndex == 1)
                    return StiTiffCompressionScheme.CCITT3;

                else if (this.cbTiffCompressionScheme.SelectedIndex == 2)
                    return StiTiffCompressionScheme.CCITT4;

                else if (this.cbTiffCompressionScheme.SelectedIndex == 3)
                    return StiTiffCompressionScheme.LZW;

                else if (this.cbTiffCompressionScheme.SelectedIndex == 4)
                    return StiTiffCompressionScheme.Rle;

                else if (this.cbTiffCompressionScheme.SelectedIndex == 5)
                    return StiTiffCompressionScheme.None;

                else
                    return StiTiffCompressionScheme.Default;
            }
        }

        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get
            {
                // Position 0 is Floyd-Steinberg, 1 is Ordered and 2 is None; any other position,
                // including -1, falls back to Ordered, the same result as the stored default of 1.
                if (this.cbDitheringType.SelectedIndex == 0)
                    return StiMonochromeDitheringType.FloydSteinberg;

                else if (this.cbDitheringType.SelectedIndex == 1)
                    return StiMonochromeDitheringType.Ordered;
                
                else if (this.cbDitheringType.SelectedIndex == 2)
                    return StiMonochromeDitheringType.None;

                else
                    return StiMonochromeDitheringType.Ordered;
            }
        }
		#endregion

		#region Methods
        public StiImageSetupForm()
        {
            this.InitializeComponent();

            // In the designer everything below is skipped, so no handlers, restored settings or
            // tooltip service are set up there.
            if (StiApplicationHelper.IsInDesignMode) return;
            
            this.HasHelpButton = true;
            this.HelpButtonClick += ThisHelpButtonClick;
            this.Unloaded += this.thisUnloaded;

            this.tooltipService = new StiToolTipService();

            this.AcceptControl = this.buttonOk;

            this.Localize();

		    // The expander states are stored inverted, so the markup's initial state is passed
		    // inverted as the default and the result is negated back. With no stored value, an
		    // expander keeps its markup state: expanded true gives default false, which is read as
		    // false and negated to true.
		    this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
		    this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);

            this.comboBoxType.SelectedIndex = StiSettings.GetInt(this.Name, "Type", this.comboBoxType.SelectedIndex);
            this.comboBoxImageType.SelectedIndex = StiSettings.GetInt(this.Name, "ImageType", this.comboBoxImageType.SelectedIndex);
            this.checkBoxCutEdges.IsChecked = StiSettings.GetBool(this.Name, "CutEdges", this.checkBoxCutEdges.IsChecked);
            // These two use fixed defaults, 0 (Default compression) and 1 (Ordered), instead of
            // the selection in the markup.
            this.cbTiffCompressionScheme.SelectedIndex = StiSettings.GetInt(this.Name, "TiffCompressionScheme", 0);
            this.cbDitheringType.SelectedIndex = StiSettings.GetInt(this.Name, "DitheringType", 1);
            this.checkBoxMultipleFiles.IsChecked = StiSettings.GetBool(this.Name, "MultipleFiles", this.checkBoxMultipleFiles.IsChecked);

            // Handlers are attached only after the stored positions are applied, so restoring the
            // settings does not fire them; CheckState runs from Window_Loaded instead.
            this.comboBoxType.SelectionChanged += ComboBoxTypeSelectionChanged;
            this.comboBoxImageType.SelectionChanged += ComboBoxImageType_SelectionChanged;

            // Zoom is set to position 3 on every opening and is not part of the saved settings.
            this.comboBoxZoom.SelectedIndex = 3;
        }
	    
		private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }

        void ThisHelpButtonClick(object sender, EventArgs e)
        {
            string url = null;            
            // Picks the help page for the current format; a format not listed here leaves url
            // null, and that null is passed to the help viewer unchanged.
            switch (this.exportFormat)
            {
                case StiExportFormat.ImageBmp:
                    url = "user-manual/exports_images_bmp.htm";
                    break;

                case StiExportFormat.ImageGif:
                    url = "user-manual/exports_images_gif.htm";
                    break;

                case StiExportFormat.ImagePng:
                    url = "user-manual/exports_images_png.htm";
                    break;

                case StiExportFormat.ImageTiff:
                    url = "user-manual/exports_images_tiff.htm";
                    break;

                case StiExportFormat.ImageJpeg:
                    url = "user-manual/exports_images_jpeg.htm";
                    break;

                case StiExportFormat.ImagePcx:
                    url = "user-manual/exports_images_pcx.htm";
                    break;

                case StiExportFormat.ImageEmf:
                    url = "user-manual/exports_images_emf.htm";
                    break;

                case StiExportFormat.ImageSvg:
                    url = "user-manual/exports_images_svg.htm";
                    break;

                case StiExportFormat.ImageSvgz:
                    url = "user-manual/exports_images_compressed_svg.htm";
                    break;
            }
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer(url);
        }

        private void Window_Closed(object sender, EventArgs e)
        {            
            // Negated to match the inverted form read back in the constructor.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);            
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);            
            StiSettings.Set(this.Name, "Type", this.comboBoxType.SelectedIndex);
            StiSettings.Set(this.Name, "ImageType", this.comboBoxImageType.SelectedIndex);
            StiSettings.Set(this.Name, "CutEdges", this.checkBoxCutEdges.IsChecked);
            // Saved only while enabled, because disabling resets the list to position 0; otherwise
            // closing after a non-TIFF export would overwrite the user's last TIFF choice with
            // Default.
            if (this.cbTiffCompressionScheme.IsEnabled)
                StiSettings.Set(this.Name, "TiffCompressionScheme", this.cbTiffCompressionScheme.SelectedIndex);

            StiSettings.Set(this.Name, "DitheringType", this.cbDitheringType.SelectedIndex);
            StiSettings.Set(this.Name, "MultipleFiles", this.checkBoxMultipleFiles.IsChecked);
            StiSettings.Save();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.CheckState();
        }

		private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
			// Marks the dialog as accepted; Cancel and Escape call Close without setting it.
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
				// Marked as handled so that the key press stops routing to parent elements.
				e.Handled = true;
				this.Close();
			}
		}

		private void ComboBoxTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            CheckState();
		}

        private void ComboBoxImageType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The dithering list is enabled only while Monochrome, position 2, is selected.
            if (this.comboBoxImageType.SelectedIndex == 2)
                this.cbDitheringType.IsEnabled = true;
            else
                this.cbDitheringType.IsEnabled = false;
        }

		private void Localize()
		{
            // Removes the ellipsis from the export type caption and turns ampersands in the title
            // text into underscores, then joins the two with a dash.
            this.Title = string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypeImageFile").Replace("...", ""), StiLocalization.Get("Export", "title").Replace("&", "_"));

			this.labelType.Text = StiLocalization.Get("Export", "Type");
			this.labelScale.Text = StiLocalization.Get("Export", "Scale");
			this.labelImageType.Text = StiLocalization.Get("Export", "ImageType");

			this.comboBoxItemColor.Content = StiLocalization.Get("Export", "Color");
			this.comboBoxItemGrayscale.Content = StiLocalization.Get("Export", "ImageGrayscale");

            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
			
			this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
			this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");

            this.labelImageResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
            this.labelType.ToolTipText = StiLocalization.Get("HelpViewer", "TypeExport");
            this.labelScale.ToolTipText = StiLocalization.Get("HelpViewer", "ScaleImage");
            this.checkBoxCutEdges.ToolTipText = StiLocalization.Get("HelpViewer", "CutEdges");
            this.checkBoxMultipleFiles.ToolTipText = StiLocalization.Get("HelpViewer", "MultipleFiles");
            this.labelImageType.ToolTipText = StiLocalization.Get("HelpViewer", "ImageType");
            this.lbDitheringType.ToolTipText = StiLocalization.Get("HelpViewer", "DitheringType");
            this.lbTiffCompressionScheme.ToolTipText = StiLocalization.Get("HelpViewer", "TiffCompressionScheme");
		}

        private void CheckState()
        {
            #region StiExportFormatExtension
            // Positions 0 to 8 follow the order of the format list; any other position leaves
            // ExportFormat unchanged.
            switch (this.comboBoxType.SelectedIndex)
            {
                case 0:
                    this.ExportFormat = StiExportFormat.ImageBmp;
                    break;

                case 1:
                    this.ExportFormat = StiExportFormat.ImageGif;
                    break;

                case 2:
                    this.ExportFormat = StiExportFormat.ImageJpeg;
                    break;

                case 3:
                    this.ExportFormat = StiExportFormat.ImagePcx;
                    break;

                case 4:
                    this.ExportFormat = StiExportFormat.ImagePng;
                    break;

                case 5:
                    this.ExportFormat = StiExportFormat.ImageTiff;
                    break;

                case 6:
                    this.ExportFormat = StiExportFormat.ImageEmf;
                    break;

                case 7:
                    this.ExportFormat = StiExportFormat.ImageSvg;
                    break;

                case 8:
                    this.ExportFormat = StiExportFormat.ImageSvgz;
                    break;
            }
            #endregion

            // Every format except TIFF is forced to write multiple files and has the checkbox
            // disabled, so only TIFF lets the user clear it.
            if (this.ExportFormat != StiExportFormat.ImageTiff)
                this.checkBoxMultipleFiles.IsChecked = true;

            this.MultipleFilesEnabled = this.ExportFormat == StiExportFormat.ImageTiff;

            // Because this goes through the property setter, leaving TIFF also resets the
            // compression choice to Default.
            this.TiffCompressionSchemeEnabled = this.ExportFormat == StiExportFormat.ImageTiff;

            // Monochrome stays available for every format except EMF, SVG and SVGZ; when it is
            // disabled, the setter moves a monochrome choice to grayscale.
            this.MonochromeEnabled = (this.ExportFormat != StiExportFormat.ImageEmf) && this.ExportFormat != StiExportFormat.ImageSvg && this.ExportFormat != StiExportFormat.ImageSvgz;
        }
        #endregion
	}
}
