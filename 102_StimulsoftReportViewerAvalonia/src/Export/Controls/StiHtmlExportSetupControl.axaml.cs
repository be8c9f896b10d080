/*
 * Collects HTML export settings from the controls that the XAML defines and exposes them as typed
 * properties. The constructor loads the XAML and binds the named controls to fields. It then sets
 * label and help text, applies theme colors, fills the three combo boxes and picks their defaults.
 * Each property getter reads the current selection or check state, and each setter selects the
 * matching entry. The index-based properties rely on the item order set in the constructor.
 */
using System;
using Avalonia.Markup.Xaml;
using Avalonia.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.Drawing.Imaging;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiHtmlExportSetupControl : UserControl
    {
        #region Fields

        internal StackPanel panelImageFormat;
        internal TextBlock labelImageFormat;
        internal Image labelImageFormatImageInfo;
        internal ComboBox comboBoxImageFormat;

        internal StackPanel panelScale;
        internal TextBlock labelScale;
        internal Image labelScaleImageInfo;
        internal ComboBox comboBoxScale;
        internal TextBlock labelScalePercent;

        internal StackPanel panelExportMode;
        internal TextBlock labelExportMode;
        internal Image labelExportModeImageInfo;
        internal ComboBox comboBoxExportMode;

        internal CheckBox checkBoxCompressToArchive;
        internal CheckBox checkBoxEmbeddedImagesData;
        internal CheckBox checkBoxAddPageBreaks;
        #endregion Fields

        #region Properties
        internal bool AddPageBreaks
        {
            get
            {
                // A null (indeterminate) check state reads as false.
                return this.checkBoxAddPageBreaks.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxAddPageBreaks.IsChecked = value;
            }
        }

        internal float Zoom
        {
            get
            {
                // Starts at 100 so that an empty selection, or an item that is not an int, yields
                // a zoom of 1.0.
                int n = 100;

                if (this.comboBoxScale.SelectedItem is int)
                    n = (int)this.comboBoxScale.SelectedItem;

                // For example, a selected item of 125 gives 1.25.
                return n / 100f;
            }
            set
            {
                // The cast truncates, so 0.75 becomes 75 and selects index 2. A value with no
                // case, such as 1.1 (110), leaves the current selection unchanged.
                int n = (int)(value * 100f);
                switch (n)
                {
                    // These indexes match the order of the int array assigned in the constructor:
                    // 25, 50, 75, 100, 125, 150, 200.
                    case 25: this.comboBoxScale.SelectedIndex = 0; break;
                    case 50: this.comboBoxScale.SelectedIndex = 1; break;
                    case 75: this.comboBoxScale.SelectedIndex = 2; break;
                    case 100: this.comboBoxScale.SelectedIndex = 3; break;
                    case 125: this.comboBoxScale.SelectedIndex = 4; break;
                    case 150: this.comboBoxScale.SelectedIndex = 5; break;
                    case 200: this.comboBoxScale.SelectedIndex = 6; break;
                }
            }
        }

        internal ImageFormat ImageFormat
        {
            get
            {
                // The result is null when nothing is selected, and that case falls through to
                // JPEG.
                string imageFormat = this.comboBoxImageFormat.SelectedItem as string;
                if (imageFormat != null)
                {
                    switch (imageFormat)
                    {
                        case "BMP": return ImageFormat.Bmp;
                        case "GIF": return ImageFormat.Gif;
                        case "PNG": return ImageFormat.Png;
                    }
                }
                // Covers "JPEG", a null selection and any text not handled above.
                return ImageFormat.Jpeg;
            }
            set
            {
                // Indexes follow the constructor's list JPEG, GIF, BMP, PNG, which is why BMP is 2
                // and GIF is 1.
                if (value == ImageFormat.Bmp) { this.comboBoxImageFormat.SelectedIndex = 2; return; }
                if (value == ImageFormat.Gif) { this.comboBoxImageFormat.SelectedIndex = 1; return; }
                if (value == ImageFormat.Png) { this.comboBoxImageFormat.SelectedIndex = 3; return; }
                // Jpeg and any format without a check above select the first entry.
                this.comboBoxImageFormat.SelectedIndex = 0;
            }
        }

        internal StiHtmlExportMode ExportMode
        {
            get
            {
                // Mapping is by position, so no selection (-1) or any other index is read as
                // Table.
                switch (this.comboBoxExportMode.SelectedIndex)
                {
                    case 1: return StiHtmlExportMode.Span;
                    case 2: return StiHtmlExportMode.Div;
                    default: return StiHtmlExportMode.Table;
                }
            }
            set
            {
                // An enum value without a case leaves the combo box selection as it was.
                switch (value)
                {
                    case StiHtmlExportMode.Table: this.comboBoxExportMode.SelectedIndex = 0; break;
                    case StiHtmlExportMode.Span: this.comboBoxExportMode.SelectedIndex = 1; break;
                    case StiHtmlExportMode.Div: this.comboBoxExportMode.SelectedIndex = 2; break;
                }
            }
        }

        internal bool CompressToArchive => true;

        internal bool UseEmbeddedImages => this.checkBoxEmbeddedImagesData.IsChecked.GetValueOrDefault();

        /// <summary>
        /// Hiding the check box does not reset it, and UseEmbeddedImages still returns its check
        /// state.
        /// </summary>
        internal bool EmbeddedImageDataVisible
        {
            get
            {
                return this.checkBoxEmbeddedImagesData.IsVisible;
            }
            set
            {
                this.checkBoxEmbeddedImagesData.IsVisible = value;
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StiHtmlExportSetupControl"/> class.
        /// </summary>
        public StiHtmlExportSetupControl()
        {
            // Must run first, because Localize and DoTheming use the fields that it assigns. With
            // no arguments this resolves to the private parameterless overload.
            InitializeComponent();

            this.Localize();
            this.DoTheming();

            // This order must stay in step with the indexes used by the ImageFormat setter.
            this.comboBoxImageFormat.ItemsSource = new string[] { "JPEG", "GIF", "BMP", "PNG" };
            this.comboBoxImageFormat.SelectedIndex = 0;

            this.comboBoxExportMode.ItemsSource = new string[] { "TABLE", "SPAN", "DIV" };
            this.comboBoxExportMode.SelectedIndex = 0;

            // Boxed ints let the Zoom getter's type test succeed. Index 3 is 100, so the default
            // zoom is 1.0.
            this.comboBoxScale.ItemsSource = new int[] { 25, 50, 75, 100, 125, 150, 200 };
            this.comboBoxScale.SelectedIndex = 3;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Binds fields only when a name scope is found. Otherwise they stay null, and DoTheming
        /// would dereference null labels.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.panelImageFormat = nameScope.Find<StackPanel>("panelImageFormat");
                this.labelImageFormat = nameScope.Find<TextBlock>("labelImageFormat");
                this.labelImageFormatImageInfo = nameScope.Find<Image>("labelImageFormatImageInfo");
                this.comboBoxImageFormat = nameScope.Find<ComboBox>("comboBoxImageFormat");
                this.panelScale = nameScope.Find<StackPanel>("panelScale");
                this.labelScale = nameScope.Find<TextBlock>("labelScale");
                this.labelScaleImageInfo = nameScope.Find<Image>("labelScaleImageInfo");
                this.comboBoxScale = nameScope.Find<ComboBox>("comboBoxScale");
                this.labelScalePercent = nameScope.Find<TextBlock>("labelScalePercent");
                this.panelExportMode = nameScope.Find<StackPanel>("panelExportMode");
                this.labelExportMode = nameScope.Find<TextBlock>("labelExportMode");
                this.labelExportModeImageInfo = nameScope.Find<Image>("labelExportModeImageInfo");
                this.comboBoxExportMode = nameScope.Find<ComboBox>("comboBoxExportMode");
                this.checkBoxCompressToArchive = nameScope.Find<CheckBox>("checkBoxCompressToArchive");
                this.checkBoxEmbeddedImagesData = nameScope.Find<CheckBox>("checkBoxEmbeddedImagesData");
                this.checkBoxAddPageBreaks = nameScope.Find<CheckBox>("checkBoxAddPageBreaks");
            }
        }

        /// <summary>
        /// Each panel and check box gets its caption from the "Export" localization group and its
        /// help text from the "HelpViewer" group. The same null is passed as the third argument
        /// every time.
        /// </summary>
        private void Localize()
        {
            #region panelImageFormat
            StiTextBlockInfoCreator.Do(this.panelImageFormat,
                this.labelImageFormat, this.labelImageFormatImageInfo,
                StiLocalization.Get("Export", "ImageFormat"),
                null,
                StiLocalization.Get("HelpViewer", "ImageFormat"));
            #endregion

            #region panelScale
            StiTextBlockInfoCreator.Do(this.panelScale,
                this.labelScale, this.labelScaleImageInfo,
                StiLocalization.Get("Export", "Scale"),
                null,
                StiLocalization.Get("HelpViewer", "ScaleHtml"));
            #endregion

            #region panelExportMode
            StiTextBlockInfoCreator.Do(this.panelExportMode,
                this.labelExportMode, this.labelExportModeImageInfo,
                StiLocalization.Get("Export", "ExportMode"),
                null,
                StiLocalization.Get("HelpViewer", "ExportMode"));
            #endregion

            #region checkBoxCompressToArchive
            StiCheckBoxInfoCreator.Do(this.checkBoxCompressToArchive,
                StiLocalization.Get("Export", "CompressToArchive"),
                null,
                StiLocalization.Get("HelpViewer", "CompressToArchive"));
            #endregion

            #region checkBoxEmbeddedImagesData
            StiCheckBoxInfoCreator.Do(this.checkBoxEmbeddedImagesData,
                StiLocalization.Get("Export", "EmbeddedImageData"),
                null,
                StiLocalization.Get("HelpViewer", "EmbeddedImageData"));
            #endregion

            #region checkBoxAddPageBreaks
            StiCheckBoxInfoCreator.Do(this.checkBoxAddPageBreaks,
                StiLocalization.Get("Export", "AddPageBreaks"),
                null,
                StiLocalization.Get("HelpViewer", "AddPageBreaks"));
            #endregion
        }

        /// <summary>
        /// Only the four text labels take the theme's label foreground; the check boxes and combo
        /// boxes keep their own styling.
        /// </summary>
        private void DoTheming()
        {
            this.labelImageFormat.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelScale.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelScalePercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelExportMode.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Public overload whose flag allows rebinding fields without loading the XAML again. It
        /// calls FindNameScope once per field, and with no scope every field becomes null through
        /// the null-conditional operator.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            this.panelImageFormat = this.FindNameScope()?.Find<StackPanel>("panelImageFormat");
            this.labelImageFormat = this.FindNameScope()?.Find<TextBlock>("labelImageFormat");
            this.labelImageFormatImageInfo = this.FindNameScope()?.Find<Image>("labelImageFormatImageInfo");
            this.comboBoxImageFormat = this.FindNameScope()?.Find<ComboBox>("comboBoxImageFormat");
            this.panelScale = this.FindNameScope()?.Find<StackPanel>("panelScale");
            this.labelScale = this.FindNameScope()?.Find<TextBlock>("labelScale");
            this.labelScaleImageInfo = this.FindNameScope()?.Find<Image>("labelScaleImageInfo");
            this.comboBoxScale = this.FindNameScope()?.Find<ComboBox>("comboBoxScale");
            this.labelScalePercent = this.FindNameScope()?.Find<TextBlock>("labelScalePercent");
            this.panelExportMode = this.FindNameScope()?.Find<StackPanel>("panelExportMode");
            this.labelExportMode = this.FindNameScope()?.Find<TextBlock>("labelExportMode");
            this.labelExportModeImageInfo = this.FindNameScope()?.Find<Image>("labelExportModeImageInfo");
            this.comboBoxExportMode = this.FindNameScope()?.Find<ComboBox>("comboBoxExportMode");
            this.checkBoxCompressToArchive = this.FindNameScope()?.Find<CheckBox>("checkBoxCompressToArchive");
            this.checkBoxEmbeddedImagesData = this.FindNameScope()?.Find<CheckBox>("checkBoxEmbeddedImagesData");
            this.checkBoxAddPageBreaks = this.FindNameScope()?.Find<CheckBox>("checkBoxAddPageBreaks");
        }
        #endregion Methods
    }
}
