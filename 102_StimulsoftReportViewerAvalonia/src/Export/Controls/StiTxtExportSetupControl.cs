using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Globalization;
using System.Text;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    /// <summary>
    /// This is the settings panel for plain-text export (written from its caller, the text setup window): the pages,
    /// the encoding, the borders and their type, the empty lines, the page feed code, long lines and the zoom. The
    /// constructor restores the user's last choices, SaveSettings writes them back, and GetExportSettings turns the
    /// current selection into export settings.
    /// </summary>
    public class StiTxtExportSetupControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The code pages of the encoding list, in its order.
        /// </summary>
        private static readonly int[] codePages = { 65001, 1200, 20127, 437, 850, 852, 866, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 28591, 28592, 28595, 20866, 932, 936, 949, 950 };
        private static readonly string[] zooms = { "0.25", "0.5", "0.75", "1", "1.25", "1.5", "2" };
        #endregion

        #region Properties
        public StiPagesRange PagesRange
        {
            get => pagesRange.GetPagesRange();
            set => pagesRange.SetPagesRange(value);
        }

        public bool OpenAfterExport => checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();

        public int CurrentPage
        {
            get => pagesRange.CurrentPage;
            set => pagesRange.CurrentPage = value;
        }

        public Encoding Encoding
        {
            get => comboBoxEncoding.SelectedIndex >= 0 ? Encoding.GetEncoding(codePages[comboBoxEncoding.SelectedIndex]) : Encoding.UTF8;
            set => comboBoxEncoding.SelectedIndex = value != null ? Math.Max(0, Array.IndexOf(codePages, value.CodePage)) : 0;
        }

        public bool DrawBorder
        {
            get => checkBoxDrawBorder.IsChecked.GetValueOrDefault();
            set => checkBoxDrawBorder.IsChecked = value;
        }

        /// <summary>
        /// Simple, Unicode single or Unicode double, in the list's order.
        /// </summary>
        public StiTxtBorderType BorderType
        {
            get => comboBoxBorderType.SelectedIndex == 0 ? StiTxtBorderType.Simple :
                comboBoxBorderType.SelectedIndex == 2 ? StiTxtBorderType.UnicodeDouble : StiTxtBorderType.UnicodeSingle;
            set => comboBoxBorderType.SelectedIndex = value == StiTxtBorderType.Simple ? 0 : value == StiTxtBorderType.UnicodeDouble ? 2 : 1;
        }

        public bool KillSpaceLines
        {
            get => checkBoxKillSpaceLines.IsChecked.GetValueOrDefault();
            set => checkBoxKillSpaceLines.IsChecked = value;
        }

        public bool PutFeedPageCode
        {
            get => checkBoxPutFeedPageCode.IsChecked.GetValueOrDefault();
            set => checkBoxPutFeedPageCode.IsChecked = value;
        }

        public bool CutLongLines
        {
            get => checkBoxCutLongLines.IsChecked.GetValueOrDefault();
            set => checkBoxCutLongLines.IsChecked = value;
        }

        public float ZoomX
        {
            get => GetZoom(comboBoxZoomX);
            set => SetZoom(comboBoxZoomX, value);
        }

        public float ZoomY
        {
            get => GetZoom(comboBoxZoomY);
            set => SetZoom(comboBoxZoomY, value);
        }
        #endregion

        #region Methods
        private static float GetZoom(ComboBox comboBox)
        {
            return float.TryParse(comboBox.SelectedItem as string, NumberStyles.Float, CultureInfo.InvariantCulture, out var zoom) ? zoom : 1f;
        }

        private static void SetZoom(ComboBox comboBox, float value)
        {
            var index = Array.IndexOf(zooms, value.ToString(CultureInfo.InvariantCulture));
            comboBox.SelectedIndex = index >= 0 ? index : 3;
        }

        private void Localize()
        {
            labelEncoding.Text = StiLocalization.Get("Export", "Encoding").Replace("&", "");
            labelBorderType.Text = StiLocalization.Get("Export", "BorderType").Replace("&", "");
            labelZoomX.Text = StiLocalization.Get("Export", "ZoomXY").Replace("&", "") + " X";
            labelZoomY.Text = StiLocalization.Get("Export", "ZoomXY").Replace("&", "") + " Y";
            checkBoxDrawBorder.Content = StiLocalization.Get("Export", "DrawBorder").Replace("&", "_");
            checkBoxKillSpaceLines.Content = StiLocalization.Get("Export", "KillSpaceLines").Replace("&", "_");
            checkBoxPutFeedPageCode.Content = StiLocalization.Get("Export", "PutFeedPageCode").Replace("&", "_");
            checkBoxCutLongLines.Content = StiLocalization.Get("Export", "CutLongLines").Replace("&", "_");
            checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");

            comboBoxBorderType.ItemsSource = new string[]
            {
                StiLocalization.Get("Export", "BorderTypeSimple"),
                StiLocalization.Get("Export", "BorderTypeSingle"),
                StiLocalization.Get("Export", "BorderTypeDouble")
            };
        }

        private void DoTheming()
        {
            labelEncoding.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelBorderType.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelZoomX.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            labelZoomY.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// This reads the controls at the moment of the call.
        /// </summary>
        public StiTxtExportSettings GetExportSettings()
        {
            return new StiTxtExportSettings
            {
                PageRange = PagesRange,
                Encoding = Encoding,
                DrawBorder = DrawBorder,
                BorderType = BorderType,
                KillSpaceLines = KillSpaceLines,
                KillSpaceGraphLines = KillSpaceLines,
                PutFeedPageCode = PutFeedPageCode,
                CutLongLines = CutLongLines,
                ZoomX = ZoomX,
                ZoomY = ZoomY
            };
        }

        public void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(settingsName, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(settingsName, "ExportSettings", expanderExportSettings.IsExpanded);
            StiSettings.Set(settingsName, "PagesRanges", pagesRange.expander.IsExpanded);
            StiSettings.Set(settingsName, "Encoding", comboBoxEncoding.SelectedIndex);
            StiSettings.Set(settingsName, "DrawBorder", DrawBorder);
            StiSettings.Set(settingsName, "BorderType", comboBoxBorderType.SelectedIndex);
            StiSettings.Set(settingsName, "KillSpaceLines", KillSpaceLines);
            StiSettings.Set(settingsName, "PutFeedPageCode", PutFeedPageCode);
            StiSettings.Set(settingsName, "CutLongLines", CutLongLines);
            StiSettings.Set(settingsName, "ZoomX", comboBoxZoomX.SelectedIndex);
            StiSettings.Set(settingsName, "ZoomY", comboBoxZoomY.SelectedIndex);
            StiSettings.Save();
        }
        #endregion

        #region Variables
        string settingsName = null;

        internal StiPagesRangeControl pagesRange;
        internal Expander expanderExportSettings;
        internal TextBlock labelEncoding;
        internal ComboBox comboBoxEncoding;
        internal CheckBox checkBoxDrawBorder;
        internal TextBlock labelBorderType;
        internal ComboBox comboBoxBorderType;
        internal CheckBox checkBoxKillSpaceLines;
        internal CheckBox checkBoxPutFeedPageCode;
        internal CheckBox checkBoxCutLongLines;
        internal TextBlock labelZoomX;
        internal ComboBox comboBoxZoomX;
        internal TextBlock labelZoomY;
        internal ComboBox comboBoxZoomY;
        internal CheckBox checkBoxOpenAfterExport;
        #endregion

        public StiTxtExportSetupControl()
        {
            InitializeComponent();
            this.settingsName = this.GetType().Name;

            // A code page the runtime does not serve is listed by its number.
            var encodings = new string[codePages.Length];
            for (var index = 0; index < codePages.Length; index++)
            {
                try
                {
                    encodings[index] = Encoding.GetEncoding(codePages[index]).EncodingName;
                }
                catch
                {
                    encodings[index] = codePages[index].ToString();
                }
            }
            comboBoxEncoding.ItemsSource = encodings;
            comboBoxZoomX.ItemsSource = zooms;
            comboBoxZoomY.ItemsSource = zooms;

            Localize();
            DoTheming();

            // Stored values override the defaults of the settings.
            var defaults = new StiTxtExportSettings();
            StiSettings.Load();
            checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(settingsName, "OpenAfterExport");
            expanderExportSettings.IsExpanded = StiSettings.GetBool(settingsName, "ExportSettings");
            pagesRange.expander.IsExpanded = StiSettings.GetBool(settingsName, "PagesRanges");
            comboBoxEncoding.SelectedIndex = StiSettings.GetInt(settingsName, "Encoding", 0);
            DrawBorder = StiSettings.GetBool(settingsName, "DrawBorder", defaults.DrawBorder);
            comboBoxBorderType.SelectedIndex = StiSettings.GetInt(settingsName, "BorderType", 1);
            KillSpaceLines = StiSettings.GetBool(settingsName, "KillSpaceLines", defaults.KillSpaceLines);
            PutFeedPageCode = StiSettings.GetBool(settingsName, "PutFeedPageCode", defaults.PutFeedPageCode);
            CutLongLines = StiSettings.GetBool(settingsName, "CutLongLines", defaults.CutLongLines);
            comboBoxZoomX.SelectedIndex = StiSettings.GetInt(settingsName, "ZoomX", 3);
            comboBoxZoomY.SelectedIndex = StiSettings.GetInt(settingsName, "ZoomY", 3);
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var scope = this.FindNameScope();
            pagesRange = scope.Find<StiPagesRangeControl>("pagesRange");
            expanderExportSettings = scope.Find<Expander>("expanderExportSettings");
            labelEncoding = scope.Find<TextBlock>("labelEncoding");
            comboBoxEncoding = scope.Find<ComboBox>("comboBoxEncoding");
            checkBoxDrawBorder = scope.Find<CheckBox>("checkBoxDrawBorder");
            labelBorderType = scope.Find<TextBlock>("labelBorderType");
            comboBoxBorderType = scope.Find<ComboBox>("comboBoxBorderType");
            checkBoxKillSpaceLines = scope.Find<CheckBox>("checkBoxKillSpaceLines");
            checkBoxPutFeedPageCode = scope.Find<CheckBox>("checkBoxPutFeedPageCode");
            checkBoxCutLongLines = scope.Find<CheckBox>("checkBoxCutLongLines");
            labelZoomX = scope.Find<TextBlock>("labelZoomX");
            comboBoxZoomX = scope.Find<ComboBox>("comboBoxZoomX");
            labelZoomY = scope.Find<TextBlock>("labelZoomY");
            comboBoxZoomY = scope.Find<ComboBox>("comboBoxZoomY");
            checkBoxOpenAfterExport = scope.Find<CheckBox>("checkBoxOpenAfterExport");
        }
    }
}
