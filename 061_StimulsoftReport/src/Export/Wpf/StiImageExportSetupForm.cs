/*
 * Backs a WPF dialog that collects image export options, reading each one on demand from its
 * controls rather than storing copies. Text fields are parsed with fallbacks: 1 for zoom and 100
 * for resolution. Radio buttons and combo box indexes are mapped to export enum values. The
 * constructor localizes the captions and then restores the previous choices from StiSettings under
 * the window's Name. The Closed handler writes those choices back, so the Name must match between
 * the two for settings to round-trip. Some setters keep controls consistent, such as moving the
 * selection off Monochrome before disabling it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Export.Wpf
{
    public partial class StiImageExportSetupForm
    {
        /// <summary>
        /// Only this class can change it, and nothing here does, so it keeps the ImageBmp
        /// initializer.
        /// </summary>
        public StiExportFormat ExportFormat { get; private set; } = StiExportFormat.ImageBmp;

        /// <summary>
        /// Built fresh from the pagesRange control each time it is read.
        /// </summary>
        public StiPagesRange PagesRange => pagesRange.GetPagesRange();

        /// <summary>
        /// A null (indeterminate) check state counts as unchecked, here and in the other check box
        /// readers.
        /// </summary>
        public bool OpenAfterExport => checkBoxOpenAfterExport.IsChecked ?? false;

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

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            }
            set
            {
                // Hiding uses Hidden rather than Collapsed, so the check box keeps its space in
                // the layout.
                this.checkBoxOpenAfterExport.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsEnabled;
            }
            set
            {
                this.checkBoxOpenAfterExport.IsEnabled = value;
            }
        }

        public bool MultipleFiles => this.checkBoxMultipleFiles.IsChecked ?? false;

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

        public bool CutEdges => checkBoxCutEdges.IsChecked ?? false;

        /// <summary>
        /// Parses the zoom box text as a percentage with an optional trailing '%', so "100%" gives
        /// 1.0 and "75" gives 0.75; any parse failure falls back to 1.
        /// </summary>
        public double ImageZoom
        {
            get
            {
                try
                {
                    string str = this.comboBoxZoom.Text;
                    // An empty text throws on this index and is caught below, giving a zoom of 1.
                    if (str[str.Length - 1] == '%')
                    {
                        str = str.Substring(0, str.Length - 1);
                    }
                    // double.Parse uses the current culture, so decimal separators follow the
                    // user's locale.
                    return double.Parse(str) / 100;
                }
                catch
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Keeps only the digit characters of the resolution text and parses them, so "300 dpi"
        /// gives 300. Text with no digits, or digits too large for an int, makes int.Parse throw,
        /// and the result falls back to 100.
        /// </summary>
        public int ImageResolution
        {
            get
            {
                try
                {
                    string str = this.cbResolution.Text;

                    System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                    for (int index = 0; index < str.Length; index++)
                    {
                        char ch = str[index];
                        if (char.IsDigit(ch)) strBuilder.Append(ch);
                    }

                    return int.Parse(strBuilder.ToString());
                }
                catch
                {
                    return 100;
                }
            }
        }

        /// <summary>
        /// Grayscale is tested before Monochrome, and Color is the result whenever neither of them
        /// is checked, including when no button is checked at all.
        /// </summary>
        public StiImageFormat ImageFormat
        {
            get
            {
                if (this.radioButtonGrayscale.IsChecked ?? false) return StiImageFormat.Grayscale;
                if (this.radioButtonMonochrome.IsChecked ?? false) return StiImageFormat.Monochrome;
                return StiImageFormat.Color;
            }
        }

        public bool MonochromeEnabled
        {
            get
            {
                return this.radioButtonMonochrome.IsEnabled;
            }
            set
            {
                // Before Monochrome is disabled, a checked Monochrome is switched to Grayscale, so
                // ImageFormat never reports a choice the user can no longer see selected.
                if (value == false)
                {
                    if (this.radioButtonMonochrome.IsChecked ?? false)
                    {
                        this.radioButtonGrayscale.IsChecked = true;
                    }
                }
                this.radioButtonMonochrome.IsEnabled = value;
            }
        }

        public bool TiffCompressionSchemeEnabled
        {
            get
            {
                return this.cbTiffCompressionScheme.IsEnabled;
            }
            // The label and combo box are enabled together. Disabling resets the selection to
            // index 0, which TiffCompressionScheme maps to Default.
            set
            {
                this.lbTiffCompressionScheme.IsEnabled = value;
                this.cbTiffCompressionScheme.IsEnabled = value;
                if (value == false)
                {
                    this.cbTiffCompressionScheme.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Maps the combo box position to a scheme: 1 LZW, 2 CCITT3, 3 CCITT4, 4 Rle, 5 None. Index
        /// 0, -1 (no selection) and any other value give Default, so the item order in the combo
        /// box must match this mapping.
        /// </summary>
        public StiTiffCompressionScheme TiffCompressionScheme
        {
            get
            {
                if (this.cbTiffCompressionScheme.SelectedIndex == 1) return StiTiffCompressionScheme.LZW;
                if (this.cbTiffCompressionScheme.SelectedIndex == 2) return StiTiffCompressionScheme.CCITT3;
                if (this.cbTiffCompressionScheme.SelectedIndex == 3) return StiTiffCompressionScheme.CCITT4;
                if (this.cbTiffCompressionScheme.SelectedIndex == 4) return StiTiffCompressionScheme.Rle;
                if (this.cbTiffCompressionScheme.SelectedIndex == 5) return StiTiffCompressionScheme.None;
                return StiTiffCompressionScheme.Default;
            }
        }

        /// <summary>
        /// Maps index 0 to None, 1 to FloydSteinberg and 2 to Ordered; -1 or any other index also
        /// gives FloydSteinberg.
        /// </summary>
        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get
            {
                if (this.cbDitheringType.SelectedIndex == 0) return StiMonochromeDitheringType.None;
                if (this.cbDitheringType.SelectedIndex == 1) return StiMonochromeDitheringType.FloydSteinberg;
                if (this.cbDitheringType.SelectedIndex == 2) return StiMonochromeDitheringType.Ordered;
                return StiMonochromeDitheringType.FloydSteinberg;
            }
        }

        /// <summary>
        /// WPF marks access keys with '_', so '&amp;' markers in the localized strings are
        /// converted. Colons are dropped from the label texts.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("Export", "title").Replace("&", "_");

            this.labelZoom.Text = StiLocalization.Get("Export", "Zoom").Replace("&", "_").Replace(":", "");
            this.lbResolution.Text = StiLocalization.Get("Export", "ImageResolution").Replace(":", "");
            this.lbDitheringType.Text = StiLocalization.Get("Export", "MonochromeDitheringType").Replace(":", "");
            this.checkBoxCutEdges.Content = StiLocalization.Get("Export", "ImageCutEdges").Replace("&", "_");
            this.groupBoxImageType.Header = StiLocalization.Get("Export", "ImageType").Replace("&", "_");
            this.radioButtonColor.Content = StiLocalization.Get("Export", "Color").Replace("&", "_");
            this.radioButtonGrayscale.Content = StiLocalization.Get("Export", "ImageGrayscale").Replace("&", "_");
            this.radioButtonMonochrome.Content = StiLocalization.Get("Export", "ImageMonochrome").Replace("&", "_");

            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
            this.checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            this.checkBoxMultipleFiles.Content = StiLocalization.Get("Export", "MultipleFiles").Replace("&", "_");
            this.lbTiffCompressionScheme.Text = StiLocalization.Get("Export", "TiffCompressionScheme").Replace(":", "");

            this.checkBoxOpenAfterExport.SetToolTipText(null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Setting DialogResult to true closes a window shown with ShowDialog and makes that call
        /// return true. Marking the event handled stops it from routing further.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.DialogResult = true;
        }

        public StiImageExportSetupForm()
        {
            InitializeComponent();
            // In the designer, the constructor stops here, so no settings are read and no help or
            // icon is set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Selects the help page from ExportFormat. At this point ExportFormat still holds
            // ImageBmp, so the Bmp case is taken.
            switch (this.ExportFormat)
            {
                case StiExportFormat.ImageBmp:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesBmp;
                    break;

                case StiExportFormat.ImageGif:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesGif;
                    break;

                case StiExportFormat.ImagePng:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesPng;
                    break;

                case StiExportFormat.ImageTiff:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesTiff;
                    break;

                case StiExportFormat.ImageJpeg:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesJpeg;
                    break;

                case StiExportFormat.ImagePcx:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesPcx;
                    break;

                case StiExportFormat.ImageEmf:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesEmf;
                    break;

                case StiExportFormat.ImageSvg:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesSvg;
                    break;

                case StiExportFormat.ImageSvgz:
                    this.HelpUrl = StiHelpProvider.Viewer.ExportsImagesCompressedSvg;
                    break;
            }

            this.Icon = StiAppIconHelper.Get();
            // Name must be set before any StiSettings call, because it is the section key used
            // both here and in This_Closed.
            this.Name = StiWindowHelper.GetName(this);

            Localize();

            StiSettings.Load();
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked ?? false);
            // Expander states are stored inverted: a stored true means collapsed. For this reason
            // the current state is also inverted when passed as the default.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            // The zoom and resolution settings persist the combo box index, not its text.
            // ImageZoom and ImageResolution later parse the text of whichever item the index
            // selects.
            this.comboBoxZoom.SelectedIndex = StiSettings.GetInt(this.Name, "Zoom", this.comboBoxZoom.SelectedIndex, false);
            this.cbResolution.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolution", this.cbResolution.SelectedIndex, false);
            this.checkBoxCutEdges.IsChecked = StiSettings.GetBool(this.Name, "CutEdges", this.checkBoxCutEdges.IsChecked ?? false);
            // The three radio buttons are restored in this order, so Color is assigned last. If
            // none is stored as true, all end unchecked and ImageFormat reports Color.
            this.radioButtonMonochrome.IsChecked = StiSettings.GetBool(this.Name, "Monochrome", this.radioButtonMonochrome.IsChecked ?? false);
            this.radioButtonGrayscale.IsChecked = StiSettings.GetBool(this.Name, "Grayscale", this.radioButtonGrayscale.IsChecked ?? false);
            this.radioButtonColor.IsChecked = StiSettings.GetBool(this.Name, "Color", this.radioButtonColor.IsChecked ?? false);
            // Unlike most settings here, these use fixed defaults: 0 gives the Default TIFF scheme
            // and 1 gives FloydSteinberg dithering.
            this.cbTiffCompressionScheme.SelectedIndex = StiSettings.GetInt(this.Name, "TiffCompressionScheme", 0, false);
            this.cbDitheringType.SelectedIndex = StiSettings.GetInt(this.Name, "DitheringType", 1, false);
            this.checkBoxMultipleFiles.IsChecked = StiSettings.GetBool(this.Name, "MultipleFiles", this.checkBoxMultipleFiles.IsChecked ?? false);
        }

        /// <summary>
        /// Loads the settings store before writing, so only this form's keys are replaced, and then
        /// saves everything at the end.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked ?? false);
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "Zoom", this.comboBoxZoom.SelectedIndex, false);
            StiSettings.Set(this.Name, "ImageResolution", this.cbResolution.SelectedIndex, false);
            // The TIFF scheme is only written while its combo box is enabled. As a result, the
            // forced reset to index 0 from TiffCompressionSchemeEnabled does not overwrite the
            // stored choice.
            if (this.cbTiffCompressionScheme.IsEnabled)
                StiSettings.Set(this.Name, "TiffCompressionScheme", this.cbTiffCompressionScheme.SelectedIndex, false);
            StiSettings.Set(this.Name, "DitheringType", this.cbDitheringType.SelectedIndex, false);
            StiSettings.Set(this.Name, "CutEdges", this.checkBoxCutEdges.IsChecked ?? false);
            StiSettings.Set(this.Name, "Monochrome", this.radioButtonMonochrome.IsChecked ?? false);
            StiSettings.Set(this.Name, "Grayscale", this.radioButtonGrayscale.IsChecked ?? false);
            StiSettings.Set(this.Name, "Color", this.radioButtonColor.IsChecked ?? false);
            StiSettings.Set(this.Name, "MultipleFiles", this.checkBoxMultipleFiles.IsChecked ?? false);
            StiSettings.Save();
        }

        /// <summary>
        /// Enables the dithering controls whenever IsChecked has a value, either true or false, and
        /// disables them only when it is null.
        /// </summary>
        private void RadioButtonMonochrome_Checked(object sender, RoutedEventArgs e)
        {
            if (this.radioButtonMonochrome.IsChecked.HasValue)
            {
                this.lbDitheringType.IsEnabled = true;
                this.cbDitheringType.IsEnabled = true;
            }
            else
            {
                this.lbDitheringType.IsEnabled = false;
                this.cbDitheringType.IsEnabled = false;
            }
        }

        /// <summary>
        /// Disables the dithering controls whenever IsChecked has a value and enables them only
        /// when it is null. RadioButtonColor_Checked below follows the same logic.
        /// </summary>
        private void RadioButtonGrayscale_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.radioButtonGrayscale.IsChecked.HasValue)
            {
                this.lbDitheringType.IsEnabled = true;
                this.cbDitheringType.IsEnabled = true;
            }
            else
            {
                this.lbDitheringType.IsEnabled = false;
                this.cbDitheringType.IsEnabled = false;
            }
        }

        private void RadioButtonColor_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.radioButtonColor.IsChecked.HasValue)
            {
                this.lbDitheringType.IsEnabled = true;
                this.cbDitheringType.IsEnabled = true;
            }
            else
            {
                this.lbDitheringType.IsEnabled = false;
                this.cbDitheringType.IsEnabled = false;
            }
        }
    }
}
