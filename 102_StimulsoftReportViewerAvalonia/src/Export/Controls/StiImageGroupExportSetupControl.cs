/*
 * Builds and runs the setup panel for exporting a report as images: it fills the pickers, reads
 * them back as export values, and remembers some panel state between sessions. The constructor
 * loads the XAML, binds every named control to a field, and localizes and themes the labels. It
 * then fills the format list from the viewer export options, restores the last format from
 * StiSettings, and sets the other combo boxes to their default indexes. Two selection handlers
 * keep the controls consistent: changing the format locks or frees the multiple-files,
 * TIFF-compression and monochrome options, and changing the colour mode enables dithering.
 * GetExportSettings turns the current control state into one StiImageExportSettings object.
 * SaveSettings writes back the open-after-export flag and the two expander states.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    /// <summary>
    /// User control whose properties turn combo-box indexes and check states into export enum and
    /// number values, and whose handlers keep dependent options in step with the chosen format.
    /// </summary>
    public class StiImageGroupExportSetupControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Holds the runtime type name and is the section key for every StiSettings read and write,
        /// so a derived control stores its values under its own name.
        /// </summary>
        private readonly string settingsName;

        /// <summary>
        /// InitializeComponent fills this field and the fields below by looking up the XAML name
        /// that matches each field name; a field stays null if the name scope or the name is not
        /// found. The page range control's expander state is saved and restored with the other
        /// settings.
        /// </summary>
        internal StiPagesRangeControl pagesRange;
        internal Expander expanderExportSettings;
        internal StackPanel panelType;
        internal TextBlock labelType;
        internal Image labelTypeImageInfo;
        internal ComboBox comboBoxType;
        internal StackPanel panelScale;
        internal TextBlock labelScale;
        internal Image labelScaleImageInfo;
        internal ComboBox comboBoxScale;
        internal TextBlock labelPercent1;
        internal StackPanel panelResolution;
        internal TextBlock labelResolution;
        internal Image labelResolutionImageInfo;
        internal ComboBox cbResolution;
        internal TextBlock labelPercent2;
        internal StackPanel panelImageType;
        internal TextBlock labelImageType;
        internal Image labelImageTypeImageInfo;
        internal ComboBox comboBoxImageType;
        internal StackPanel panelDitheringType;
        internal TextBlock labelDitheringType;
        internal Image labelDitheringTypeImageInfo;
        internal ComboBox cbDitheringType;
        internal StackPanel panelTiffCompressionScheme;
        internal TextBlock labelTiffCompressionScheme;
        internal Image labelTiffCompressionSchemeImageInfo;
        internal ComboBox cbTiffCompressionScheme;
        internal CheckBox checkBoxCompressToArchive;
        internal CheckBox checkBoxCutEdges;
        internal CheckBox checkBoxMultipleFiles;
        internal CheckBox checkBoxOpenAfterExport;
        #endregion

        #region Properties.Export
        /// <summary>
        /// Matches on the item's text, not its index, because the constructor adds only the formats
        /// that StiOptions allows, so the same format can sit at different indexes.
        /// </summary>
        public StiImageType ImageType
        {
            get
            {
                switch (comboBoxType.SelectedItem as string)
                {
                    case "BMP":
                        return StiImageType.Bmp;
                    case "GIF":
                        return StiImageType.Gif;
                    case "JPEG":
                        return StiImageType.Jpeg;
                    case "PCX":
                        return StiImageType.Pcx;
                    case "PNG":
                        return StiImageType.Png;
                    case "TIFF":
                        return StiImageType.Tiff;
                    case "EMF":
                        return StiImageType.Emf;
                    case "SVG":
                        return StiImageType.Svg;
                    case "SVGZ":
                        return StiImageType.Svgz;
                }
                // Used when nothing is selected (SelectedItem is null) or the text matches none of
                // the cases.
                return StiImageType.Png;
            }
        }
        #endregion

        #region Properties.Appearance
        /// <summary>
        /// Passes straight through to the page range child control, which parses and shows the
        /// range.
        /// </summary>
        public StiPagesRange PagesRange
        {
            get
            {
                return pagesRange.GetPagesRange();
            }
            set
            {
                pagesRange.SetPagesRange(value);
            }
        }

        /// <summary>
        /// Read-only, and GetExportSettings does not copy it; its only other use is in
        /// SaveSettings, which stores the box's state.
        /// </summary>
        public bool OpenAfterExport
        {
            get
            {
                // IsChecked is a nullable bool, so an indeterminate box counts as unchecked.
                return checkBoxOpenAfterExport.IsChecked ?? false;
            }
        }

        public bool MultipleFiles
        {
            get
            {
                return checkBoxMultipleFiles.IsChecked ?? false;
            }
            set
            {
                checkBoxMultipleFiles.IsChecked = value;
            }
        }

        /// <summary>
        /// Controls only whether the user can change the box, not its value; CheckState turns it on
        /// just for TIFF.
        /// </summary>
        public bool MultipleFilesEnabled
        {
            get
            {
                return checkBoxMultipleFiles.IsEnabled;
            }
            set
            {
                checkBoxMultipleFiles.IsEnabled = value;
            }
        }

        public bool CutEdges
        {
            get
            {
                return checkBoxCutEdges.IsChecked ?? false;
            }
            set
            {
                checkBoxCutEdges.IsChecked = value;
            }
        }

        public bool CompressToArchive
        {
            get
            {
                return checkBoxCompressToArchive.IsChecked ?? false;
            }
            set
            {
                checkBoxCompressToArchive.IsChecked = value;
            }
        }

        /// <summary>
        /// Index order matches the percent list set in the constructor, so index 4 ("125") gives
        /// 1.25. With no selection (index -1) the result is 1, the same as the "100" item.
        /// </summary>
        public double ImageZoom
        {
            get
            {
                switch (comboBoxScale.SelectedIndex)
                {
                    case 0:
                        return 0.25;
                    case 1:
                        return 0.5;
                    case 2:
                        return 0.75;
                    case 3:
                        return 1;
                    case 4:
                        return 1.25;
                    case 5:
                        return 1.5;
                    case 6:
                        return 2;
                    default:
                        return 1;
                }
            }
        }

        /// <summary>
        /// Index order matches the DPI list set in the constructor; the default index 4 ("200")
        /// gives 200, and no selection gives 100.
        /// </summary>
        public int ImageResolution
        {
            get
            {
                switch (cbResolution.SelectedIndex)
                {
                    case 0:
                        return 50;
                    case 1:
                        return 75;
                    case 2:
                        return 100;
                    case 3:
                        return 150;
                    case 4:
                        return 200;
                    case 5:
                        return 300;
                    case 6:
                        return 600;
                    default:
                        return 100;
                }
            }
        }

        /// <summary>
        /// Indexes follow the order of the three localized items the constructor adds: colour,
        /// grayscale, monochrome. The setter leaves the selection alone for any other enum value.
        /// </summary>
        public StiImageFormat ImageFormat
        {
            get
            {
                switch (comboBoxImageType.SelectedIndex)
                {
                    case 0:
                        return StiImageFormat.Color;
                    case 1:
                        return StiImageFormat.Grayscale;
                    case 2:
                        return StiImageFormat.Monochrome;
                }
                return StiImageFormat.Color;
            }
            set
            {
                switch (value)
                {
                    case StiImageFormat.Color:
                        comboBoxImageType.SelectedIndex = 0;
                        break;
                    case StiImageFormat.Grayscale:
                        comboBoxImageType.SelectedIndex = 1;
                        break;
                    case StiImageFormat.Monochrome:
                        comboBoxImageType.SelectedIndex = 2;
                        break;
                }
            }
        }

        /// <summary>
        /// The setter only acts when turned off with Monochrome selected: it moves the choice to
        /// Grayscale, but the Monochrome item stays in the list.
        /// </summary>
        public bool MonochromeEnabled
        {
            get
            {
                return false;
            }
            set
            {
                if (!value && comboBoxImageType.SelectedIndex == 2)
                {
                    comboBoxImageType.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// Turning the picker off also resets it to index 0 (Default), so a non-TIFF export always
        /// reports the Default scheme.
        /// </summary>
        public bool TiffCompressionSchemeEnabled
        {
            get
            {
                return cbTiffCompressionScheme.IsEnabled;
            }
            set
            {
                labelTiffCompressionScheme.IsEnabled = value;
                cbTiffCompressionScheme.IsEnabled = value;
                if (!value)
                {
                    cbTiffCompressionScheme.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Indexes follow the list "Default, LZW, CCITT3, CCITT4, Rle, None" set in the
        /// constructor; index 0 or no selection gives Default.
        /// </summary>
        public StiTiffCompressionScheme TiffCompressionScheme
        {
            get
            {
                if (cbTiffCompressionScheme.SelectedIndex == 1)
                {
                    return StiTiffCompressionScheme.LZW;
                }
                else if (cbTiffCompressionScheme.SelectedIndex == 2)
                {
                    return StiTiffCompressionScheme.CCITT3;
                }
                else if (cbTiffCompressionScheme.SelectedIndex == 3)
                {
                    return StiTiffCompressionScheme.CCITT4;
                }
                else if (cbTiffCompressionScheme.SelectedIndex == 4)
                {
                    return StiTiffCompressionScheme.Rle;
                }
                else if (cbTiffCompressionScheme.SelectedIndex == 5)
                {
                    return StiTiffCompressionScheme.None;
                }
                return StiTiffCompressionScheme.Default;
            }
            set
            {
                switch (value)
                {
                    case StiTiffCompressionScheme.LZW:
                        cbTiffCompressionScheme.SelectedIndex = 1;
                        break;
                    case StiTiffCompressionScheme.CCITT3:
                        cbTiffCompressionScheme.SelectedIndex = 2;
                        break;
                    case StiTiffCompressionScheme.CCITT4:
                        cbTiffCompressionScheme.SelectedIndex = 3;
                        break;
                    case StiTiffCompressionScheme.Rle:
                        cbTiffCompressionScheme.SelectedIndex = 4;
                        break;
                    case StiTiffCompressionScheme.None:
                        cbTiffCompressionScheme.SelectedIndex = 5;
                        break;
                    case StiTiffCompressionScheme.Default:
                        cbTiffCompressionScheme.SelectedIndex = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Index 0 means None, but no selection (-1) falls through to FloydSteinberg, so the two
        /// cases give different results.
        /// </summary>
        public StiMonochromeDitheringType MonochromeDitheringType
        {
            get
            {
                if (cbDitheringType.SelectedIndex == 0)
                {
                    return StiMonochromeDitheringType.None;
                }
                else if (cbDitheringType.SelectedIndex == 1)
                {
                    return StiMonochromeDitheringType.FloydSteinberg;
                }
                else if (cbDitheringType.SelectedIndex == 2)
                {
                    return StiMonochromeDitheringType.Ordered;
                }
                return StiMonochromeDitheringType.FloydSteinberg;
            }
            set
            {
                switch (value)
                {
                    case StiMonochromeDitheringType.None:
                        cbDitheringType.SelectedIndex = 0;
                        break;
                    case StiMonochromeDitheringType.FloydSteinberg:
                        cbDitheringType.SelectedIndex = 1;
                        break;
                    case StiMonochromeDitheringType.Ordered:
                        cbDitheringType.SelectedIndex = 2;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// For each option, sets the label or check-box text and a help hint drawn from the
        /// "HelpViewer" localization section.
        /// </summary>
        public void Localize()
        {
            StiTextBlockInfoCreator.Do(panelType, labelType, labelTypeImageInfo, StiLocalization.Get("Export", "Type"), null, StiLocalization.Get("HelpViewer", "TypeExport"));
            StiTextBlockInfoCreator.Do(panelScale, labelScale, labelScaleImageInfo, StiLocalization.Get("Export", "Scale"), null, StiLocalization.Get("HelpViewer", "ScaleImage"));
            StiTextBlockInfoCreator.Do(panelResolution, labelResolution, labelResolutionImageInfo, StiLocalization.Get("Export", "ImageResolution"), null, StiLocalization.Get("HelpViewer", "ImageResolution"));
            StiTextBlockInfoCreator.Do(panelImageType, labelImageType, labelImageTypeImageInfo, StiLocalization.Get("Export", "ImageType"), null, StiLocalization.Get("HelpViewer", "ImageType"));
            StiTextBlockInfoCreator.Do(panelDitheringType, labelDitheringType, labelDitheringTypeImageInfo, StiLocalization.Get("Export", "MonochromeDitheringType"), null, StiLocalization.Get("HelpViewer", "DitheringType"));
            StiTextBlockInfoCreator.Do(panelTiffCompressionScheme, labelTiffCompressionScheme, labelTiffCompressionSchemeImageInfo, StiLocalization.Get("Export", "TiffCompressionScheme"), null, StiLocalization.Get("HelpViewer", "TiffCompressionScheme"));
            StiCheckBoxInfoCreator.Do(checkBoxCompressToArchive, StiLocalization.Get("Export", "CompressToArchive"), null, StiLocalization.Get("HelpViewer", "CompressToArchive"));
            StiCheckBoxInfoCreator.Do(checkBoxCutEdges, StiLocalization.Get("Export", "ImageCutEdges"), null, StiLocalization.Get("HelpViewer", "CutEdges"));
            StiCheckBoxInfoCreator.Do(checkBoxMultipleFiles, StiLocalization.Get("Export", "MultipleFiles"), null, StiLocalization.Get("HelpViewer", "MultipleFiles"));
            StiCheckBoxInfoCreator.Do(checkBoxOpenAfterExport, StiLocalization.Get("Export", "OpenAfterExport"), null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));
            // Replaces '&' with '_', the character Avalonia uses to mark an access key in a
            // header.
            expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
        }

        /// <summary>
        /// Takes a snapshot: each property reads its control at the moment of the call, so later
        /// edits do not change the returned object.
        /// </summary>
        public StiImageExportSettings GetExportSettings()
        {
            var settings = new StiImageExportSettings
            {
                ImageType = ImageType,
                PageRange = PagesRange,
                ImageZoom = ImageZoom,
                ImageResolution = ImageResolution,
                CutEdges = CutEdges,
                CompressToArchive = CompressToArchive,
                ImageFormat = ImageFormat,
                MultipleFiles = MultipleFiles,
                TiffCompressionScheme = TiffCompressionScheme,
                DitheringType = MonochromeDitheringType,
            };

            return settings;
        }

        /// <summary>
        /// Reloads the store, sets three values under this control's section, then saves. The key
        /// names must match the ones the constructor reads back.
        /// </summary>
        public void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(this.settingsName, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked ?? false);
            StiSettings.Set(this.settingsName, "ExportSettings", expanderExportSettings.IsExpanded);
            StiSettings.Set(this.settingsName, "PagesRanges", pagesRange.expander.IsExpanded);
            StiSettings.Save();
        }

        #region Handlers
        /// <summary>
        /// Runs whenever the format changes, and does nothing while no format is selected.
        /// </summary>
        private void CheckState()
        {
            if (comboBoxType.SelectedIndex == -1) return;

            if (ImageType != StiImageType.Tiff)
            {
                checkBoxMultipleFiles.IsChecked = true;
            }

            panelType.IsEnabled = false;
            comboBoxImageType.IsEnabled = true;
            MultipleFilesEnabled = ImageType == StiImageType.Tiff;
            TiffCompressionSchemeEnabled = ImageType == StiImageType.Tiff;
            // False for EMF, SVG and SVGZ, and in those cases a selected Monochrome mode is moved
            // to Grayscale.
            MonochromeEnabled =
                (ImageType != StiImageType.Emf) &&
                (ImageType != StiImageType.Svg) &&
                (ImageType != StiImageType.Svgz);
        }

        private void ComboBoxType_SelectionChanged(object sender, RoutedEventArgs e)
        {
            this.CheckState();
        }

        /// <summary>
        /// Enables the dithering picker only while Monochrome (index 2) is selected. The guard
        /// skips the handler while no format is chosen.
        /// </summary>
        private void ComboBoxImageType_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (comboBoxType.SelectedIndex == -1) return;

            if (comboBoxImageType.SelectedIndex == 2)
            {
                cbDitheringType.IsEnabled = true;
            }
            else
            {
                cbDitheringType.IsEnabled = false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// InitializeComponent must run first, because Localize, DoScaling and every line after
        /// them use the fields it fills.
        /// </summary>
        public StiImageGroupExportSetupControl()
        {
            this.InitializeComponent();
            this.settingsName = this.GetType().Name;
            this.Localize();
            this.DoScaling();

            // The order of the list sets each format's index; ImageType matches by text, so the
            // order does not change what it returns.
            var imageTypes = new List<string>();
            if (StiOptions.Viewer.Windows.Exports.ShowBmp)
            {
                imageTypes.Add("BMP");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowGif)
            {
                imageTypes.Add("GIF");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowJpeg)
            {
                imageTypes.Add("JPEG");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowPcx)
            {
                imageTypes.Add("PCX");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowPng)
            {
                imageTypes.Add("PNG");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowTiff)
            {
                imageTypes.Add("TIFF");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowMetafile)
            {
                imageTypes.Add("EMF");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowSvg)
            {
                imageTypes.Add("SVG");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowSvgz)
            {
                imageTypes.Add("SVGZ");
            }
            this.comboBoxType.ItemsSource = imageTypes.ToArray();
            // The handler is attached before SelectedIndex is set, so CheckState also runs for the
            // format chosen at startup.
            this.comboBoxType.SelectionChanged += new System.EventHandler<SelectionChangedEventArgs>(this.ComboBoxType_SelectionChanged);
            // The stored value is an int cast to StiImageType and turned into upper-case text to
            // find it in the list. If nothing is stored, the default Jpeg becomes "JPEG"; a stored
            // Tiff becomes "TIFF".
            var settingsImageType = ((StiImageType)StiSettings.GetInt(settingsName, "Type", (int)StiImageType.Jpeg)).ToString().ToUpperInvariant();
            var settingsImageTypeIndex = imageTypes.IndexOf(settingsImageType);
            // If the restored format is not in the list, for example because its option is off,
            // the first listed format is selected.
            this.comboBoxType.SelectedIndex = (settingsImageTypeIndex == -1) ? 0 : settingsImageTypeIndex;

            this.comboBoxScale.ItemsSource = new string[] { "25", "50", "75", "100", "125", "150", "200" };
            // Index 3 is "100", so the default zoom is 1.
            this.comboBoxScale.SelectedIndex = 3;

            this.cbResolution.ItemsSource = new string[] { "50", "75", "100", "150", "200", "300", "600" };
            // Index 4 is "200", so the default resolution is 200.
            this.cbResolution.SelectedIndex = 4;

            this.comboBoxImageType.ItemsSource = new string[] {
                StiLocalization.Get("Export", "Color").Replace("&", "_"),
                StiLocalization.Get("Export", "ImageGrayscale").Replace("&", "_"),
                StiLocalization.Get("Export", "ImageMonochrome").Replace("&", "_")
            };
            // Attached before the first selection, so the handler runs for Color at startup and
            // leaves the dithering picker disabled.
            this.comboBoxImageType.SelectionChanged += new System.EventHandler<SelectionChangedEventArgs>(this.ComboBoxImageType_SelectionChanged);
            this.comboBoxImageType.SelectedIndex = 0;

            this.cbDitheringType.ItemsSource = new string[] { "None", "FloydSteinberg", "Ordered" };
            this.cbDitheringType.SelectedIndex = 0;

            this.cbTiffCompressionScheme.ItemsSource = new string[] { "Default", "LZW", "CCITT3", "CCITT4", "Rle", "None" };
            this.cbTiffCompressionScheme.SelectedIndex = 0;

            // Loads the store before the three reads below; their defaults apply when a key is
            // absent, and the page range expander starts open by default.
            StiSettings.Load();

            this.expanderExportSettings.IsExpanded = StiSettings.GetBool(this.settingsName, "ExportSettings", false);
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.settingsName, "PagesRanges", true);
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.settingsName, "OpenAfterExport", false);
        }

        /// <summary>
        /// Loads the XAML for this control, then resolves each named element into its field. If no
        /// name scope is found, every field stays null.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                pagesRange = nameScope.Find<StiPagesRangeControl>("pagesRange");
                expanderExportSettings = nameScope.Find<Expander>("expanderExportSettings");
                panelType = nameScope.Find<StackPanel>("panelType");
                labelType = nameScope.Find<TextBlock>("labelType");
                labelTypeImageInfo = nameScope.Find<Image>("labelTypeImageInfo");
                comboBoxType = nameScope.Find<ComboBox>("comboBoxType");
                panelScale = nameScope.Find<StackPanel>("panelScale");
                labelScale = nameScope.Find<TextBlock>("labelScale");
                labelScaleImageInfo = nameScope.Find<Image>("labelScaleImageInfo");
                comboBoxScale = nameScope.Find<ComboBox>("comboBoxScale");
                labelPercent1 = nameScope.Find<TextBlock>("labelPercent1");
                panelResolution = nameScope.Find<StackPanel>("panelResolution");
                labelResolution = nameScope.Find<TextBlock>("labelResolution");
                labelResolutionImageInfo = nameScope.Find<Image>("labelResolutionImageInfo");
                cbResolution = nameScope.Find<ComboBox>("cbResolution");
                labelPercent2 = nameScope.Find<TextBlock>("labelPercent2");
                panelImageType = nameScope.Find<StackPanel>("panelImageType");
                labelImageType = nameScope.Find<TextBlock>("labelImageType");
                labelImageTypeImageInfo = nameScope.Find<Image>("labelImageTypeImageInfo");
                comboBoxImageType = nameScope.Find<ComboBox>("comboBoxImageType");
                panelDitheringType = nameScope.Find<StackPanel>("panelDitheringType");
                labelDitheringType = nameScope.Find<TextBlock>("labelDitheringType");
                labelDitheringTypeImageInfo = nameScope.Find<Image>("labelDitheringTypeImageInfo");
                cbDitheringType = nameScope.Find<ComboBox>("cbDitheringType");
                panelTiffCompressionScheme = nameScope.Find<StackPanel>("panelTiffCompressionScheme");
                labelTiffCompressionScheme = nameScope.Find<TextBlock>("labelTiffCompressionScheme");
                labelTiffCompressionSchemeImageInfo = nameScope.Find<Image>("labelTiffCompressionSchemeImageInfo");
                cbTiffCompressionScheme = nameScope.Find<ComboBox>("cbTiffCompressionScheme");
                checkBoxCompressToArchive = nameScope.Find<CheckBox>("checkBoxCompressToArchive");
                checkBoxCutEdges = nameScope.Find<CheckBox>("checkBoxCutEdges");
                checkBoxMultipleFiles = nameScope.Find<CheckBox>("checkBoxMultipleFiles");
                checkBoxOpenAfterExport = nameScope.Find<CheckBox>("checkBoxOpenAfterExport");
            }
        }

        /// <summary>
        /// Gives each listed label the current theme's label foreground; the labels must already be
        /// bound by InitializeComponent.
        /// </summary>
        private void DoScaling()
        {
            this.labelType.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;

            this.labelScale.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelPercent1.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;

            this.labelResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelPercent2.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelImageType.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;

            this.labelDitheringType.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelTiffCompressionScheme.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }
        #endregion
    }
}
