/*
 * Builds the option panel for HTML5 export in the Avalonia viewer. The constructor loads the XAML
 * layout, binds the named controls, sets localized captions and help text, colors the labels from
 * the current theme, then fills three combo boxes with fixed lists and picks defaults. The
 * internal properties convert between those controls and export values: a checkbox flag, an
 * ImageFormat chosen by item text, a resolution and a quality fraction. The setters pick items by
 * index, so they rely on the item order set in the constructor and must be updated if those lists
 * change.
 */
#region Using
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Stimulsoft.Base.Localization;
using System.Drawing.Imaging;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
#endregion Using

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public partial class StiHtml5ExportSetupControl : UserControl
    {
        #region Properties
        internal bool ContinuousPages
        {
            get
            {
                // IsChecked is a nullable bool, so an unset (null) state reads as false.
                return checkBoxContinuousPages.IsChecked.GetValueOrDefault();
            }
            set
            {
                checkBoxContinuousPages.IsChecked = value;
            }
        }

        internal ImageFormat ImageFormat
        {
            get
            {
                // Matching is by the item's text; "JPEG", any unknown text and a null selection
                // all fall through to Jpeg below.
                switch (comboBoxImageFormat.SelectedItem as string)
                {
                    case "BMP":
                        return ImageFormat.Bmp;

                    case "GIF":
                        return ImageFormat.Gif;

                    case "PNG":
                        return ImageFormat.Png;
                }
                return ImageFormat.Jpeg;
            }
            set
            {
                // Indexes follow the constructor's list order (JPEG 0, GIF 1, BMP 2, PNG 3); any
                // other format, such as Tiff, selects JPEG.
                if (value == ImageFormat.Bmp)
                    comboBoxImageFormat.SelectedIndex = 2;
                else if (value == ImageFormat.Gif)
                    comboBoxImageFormat.SelectedIndex = 1;
                else if (value == ImageFormat.Png)
                    comboBoxImageFormat.SelectedIndex = 3;
                else
                    comboBoxImageFormat.SelectedIndex = 0;
            }
        }

        internal float Resolution
        {
            get
            {
                var item = comboBoxImageResolution.SelectedItem;
                // Items are boxed floats, so the type test succeeds whenever something is
                // selected; with no selection the result is 100.
                if (item is float)
                {
                    var resolution = (float)item;

                    return resolution;
                }
                return 100f;
            }
            set
            {
                // The value is truncated before matching, so 100.7 selects 100 (index 4); a value
                // not in the list leaves the current selection unchanged.
                switch ((int)value)
                {
                    case 10: comboBoxImageResolution.SelectedIndex = 0; break;
                    case 25: comboBoxImageResolution.SelectedIndex = 1; break;
                    case 50: comboBoxImageResolution.SelectedIndex = 2; break;
                    case 75: comboBoxImageResolution.SelectedIndex = 3; break;
                    case 100: comboBoxImageResolution.SelectedIndex = 4; break;
                    case 200: comboBoxImageResolution.SelectedIndex = 5; break;
                    case 300: comboBoxImageResolution.SelectedIndex = 6; break;
                    case 400: comboBoxImageResolution.SelectedIndex = 7; break;
                    case 500: comboBoxImageResolution.SelectedIndex = 8; break;
                }
            }
        }

        internal float ImageQuality
        {
            get
            {
                var item = comboBoxImageQuality.SelectedItem;
                if (item is float)
                {
                    var quality = (float)item;

                    // Items hold percentages and are returned as a fraction: 75 becomes 0.75; with
                    // no selection the result is 1.
                    return quality / 100f;
                }

                return 1f;
            }
            set
            {
                // The fraction is scaled back to a percent and truncated, so 0.75 gives 75 and
                // selects index 2; any result other than 25, 50, 75 or 100 leaves the selection
                // unchanged.
                switch ((int)(value * 100))
                {
                    case 25: comboBoxImageQuality.SelectedIndex = 0; break;
                    case 50: comboBoxImageQuality.SelectedIndex = 1; break;
                    case 75: comboBoxImageQuality.SelectedIndex = 2; break;
                    case 100: comboBoxImageQuality.SelectedIndex = 3; break;
                }
            }
        }

        internal bool CompressToArchive
        {
            get
            {
                // Returns true without reading checkBoxCompressToArchive.
                return true;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// The fields are assigned only when a name scope is found, and the constructor's later
        /// steps use them directly.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                panelImageFormat = nameScope.Find<StackPanel>("panelImageFormat");
                labelImageFormat = nameScope.Find<TextBlock>("labelImageFormat");
                labelImageFormatImageInfo = nameScope.Find<Image>("labelImageFormatImageInfo");
                comboBoxImageFormat = nameScope.Find<ComboBox>("comboBoxImageFormat");
                panelResolution = nameScope.Find<StackPanel>("panelResolution");
                labelResolution = nameScope.Find<TextBlock>("labelResolution");
                labelResolutionImageInfo = nameScope.Find<Image>("labelResolutionImageInfo");
                comboBoxImageResolution = nameScope.Find<ComboBox>("comboBoxImageResolution");
                labelResolutionDpi = nameScope.Find<TextBlock>("labelResolutionDpi");
                panelImageQuality = nameScope.Find<StackPanel>("panelImageQuality");
                labelImageQuality = nameScope.Find<TextBlock>("labelImageQuality");
                labelImageQualityImageInfo = nameScope.Find<Image>("labelImageQualityImageInfo");
                comboBoxImageQuality = nameScope.Find<ComboBox>("comboBoxImageQuality");
                labelImageQualityPercent = nameScope.Find<TextBlock>("labelImageQualityPercent");
                checkBoxCompressToArchive = nameScope.Find<CheckBox>("checkBoxCompressToArchive");
                checkBoxContinuousPages = nameScope.Find<CheckBox>("checkBoxContinuousPages");
            }
        }

        /// <summary>
        /// Only the text labels get the theme's label foreground; the checkboxes and combo boxes
        /// keep their styled colors.
        /// </summary>
        private void DoTheming()
        {
            labelImageFormat.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelResolution.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelResolutionDpi.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageQuality.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelImageQualityPercent.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Each call gets a caption from the "Export" section and help text from the "HelpViewer"
        /// section, with null passed between them; the text-block calls also get the panel and info
        /// image for that row.
        /// </summary>
        private void Localize()
        {
            StiTextBlockInfoCreator.Do(panelImageFormat, labelImageFormat, labelImageFormatImageInfo, StiLocalization.Get("Export", "ImageFormat"), null, StiLocalization.Get("HelpViewer", "ImageFormat"));
            StiTextBlockInfoCreator.Do(panelResolution, labelResolution, labelResolutionImageInfo, StiLocalization.Get("Export", "ImageResolution"), null, StiLocalization.Get("HelpViewer", "ImageResolution"));
            StiTextBlockInfoCreator.Do(panelImageQuality, labelImageQuality, labelImageQualityImageInfo, StiLocalization.Get("Export", "ImageQuality"), null, StiLocalization.Get("HelpViewer", "ImageQuality"));
            StiCheckBoxInfoCreator.Do(checkBoxCompressToArchive, StiLocalization.Get("Export", "CompressToArchive"), null, StiLocalization.Get("HelpViewer", "CompressToArchive"));
            StiCheckBoxInfoCreator.Do(checkBoxContinuousPages, StiLocalization.Get("Export", "ContinuousPages"), null, StiLocalization.Get("HelpViewer", "ContinuousPages"));
        }
        #endregion Methods

        #region Constructors
        public StiHtml5ExportSetupControl()
        {
            // Binding the controls must come first, since Localize and DoTheming read the fields
            // it assigns.
            InitializeComponent();

            Localize();
            DoTheming();

            comboBoxImageFormat.ItemsSource = new[] { "JPEG", "GIF", "BMP", "PNG" };
            // Index 0 is "JPEG", so ImageFormat starts as Jpeg.
            comboBoxImageFormat.SelectedIndex = 0;

            comboBoxImageResolution.ItemsSource = new[] { 10f, 25f, 50f, 75f, 100f, 200f, 300f, 400f, 500f };
            // Index 5 in this list is 200, so Resolution starts at 200.
            comboBoxImageResolution.SelectedIndex = 5;

            comboBoxImageQuality.ItemsSource = new[] { 25f, 50f, 75f, 100f };
            // Index 3 is 100, so ImageQuality starts at 1.
            comboBoxImageQuality.SelectedIndex = 3;
        }
        #endregion Constructors
    }
}
