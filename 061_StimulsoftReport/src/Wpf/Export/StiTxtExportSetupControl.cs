using System.Globalization;
using System.Text;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The settings of the text export (written from its callers, the text setup window and the scheduler's
    /// export settings window): the encoding, the borders and their type, the empty lines, the page feed code,
    /// long lines, and the horizontal and vertical zoom.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTxtExportSetupControl : StiExportSetupControlBase
    {
        #region Fields
        /// <summary>
        /// The code pages of the encoding list, in its order.
        /// </summary>
        private static readonly int[] codePages = { 65001, 1200, 20127, 437, 850, 852, 866, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 28591, 28592, 28595, 20866, 932, 936, 949, 950 };
        private static readonly string[] zooms = { "0.25", "0.5", "0.75", "1", "1.25", "1.5", "2" };

        private TextBlockInfo labelEncoding = new TextBlockInfo();
        private TextBlockInfo labelBorderType = new TextBlockInfo();
        private TextBlockInfo labelZoomX = new TextBlockInfo();
        private TextBlockInfo labelZoomY = new TextBlockInfo();
        internal StiComboBox comboBoxEncoding;
        internal StiComboBox comboBoxBorderType;
        internal StiComboBox comboBoxZoomX;
        internal StiComboBox comboBoxZoomY;
        internal CheckBoxInfo checkBoxDrawBorder;
        internal CheckBoxInfo checkBoxKillSpaceLines;
        internal CheckBoxInfo checkBoxPutFeedPageCode;
        internal CheckBoxInfo checkBoxCutLongLines;
        #endregion

        #region Properties
        public Encoding Encoding
        {
            get => comboBoxEncoding.SelectedIndex >= 0 ? Encoding.GetEncoding(codePages[comboBoxEncoding.SelectedIndex]) : Encoding.UTF8;
            set => comboBoxEncoding.SelectedIndex = value != null ? System.Array.IndexOf(codePages, value.CodePage) : 0;
        }

        public bool DrawBorder
        {
            get => checkBoxDrawBorder.IsChecked == true;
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
            get => checkBoxKillSpaceLines.IsChecked == true;
            set => checkBoxKillSpaceLines.IsChecked = value;
        }

        public bool PutFeedPageCode
        {
            get => checkBoxPutFeedPageCode.IsChecked == true;
            set => checkBoxPutFeedPageCode.IsChecked = value;
        }

        public bool CutLongLines
        {
            get => checkBoxCutLongLines.IsChecked == true;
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
        private static float GetZoom(StiComboBox comboBox)
        {
            float zoom;
            return float.TryParse(comboBox.SelectedItem as string, NumberStyles.Float, CultureInfo.InvariantCulture, out zoom) ? zoom : 1f;
        }

        private static void SetZoom(StiComboBox comboBox, float value)
        {
            var index = System.Array.IndexOf(zooms, value.ToString(CultureInfo.InvariantCulture));
            comboBox.SelectedIndex = index >= 0 ? index : 3;
        }

        protected override void LocalizeSettings()
        {
            labelEncoding.Text = Loc.GetCleaned("Export", "Encoding");
            labelBorderType.Text = Loc.GetCleaned("Export", "BorderType");
            labelZoomX.Text = Loc.GetCleaned("Export", "ZoomXY") + " X";
            labelZoomY.Text = Loc.GetCleaned("Export", "ZoomXY") + " Y";
            checkBoxDrawBorder.Content = StiLocalization.Get("Export", "DrawBorder").Replace("&", "_");
            checkBoxKillSpaceLines.Content = StiLocalization.Get("Export", "KillSpaceLines").Replace("&", "_");
            checkBoxPutFeedPageCode.Content = StiLocalization.Get("Export", "PutFeedPageCode").Replace("&", "_");
            checkBoxCutLongLines.Content = StiLocalization.Get("Export", "CutLongLines").Replace("&", "_");

            var border = comboBoxBorderType.SelectedIndex;
            comboBoxBorderType.Items.Clear();
            comboBoxBorderType.Items.Add(StiLocalization.Get("Export", "BorderTypeSimple"));
            comboBoxBorderType.Items.Add(StiLocalization.Get("Export", "BorderTypeSingle"));
            comboBoxBorderType.Items.Add(StiLocalization.Get("Export", "BorderTypeDouble"));
            comboBoxBorderType.SelectedIndex = border;
        }

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Text;
        }

        public override StiExportService GetExportService()
        {
            return new StiTxtExportService();
        }

        protected override StiExportSettings CreateDefaultSettings()
        {
            return new StiTxtExportSettings();
        }

        public override void InitSettings(StiExportSettings settings)
        {
            var txtSettings = settings as StiTxtExportSettings;
            if (txtSettings == null) return;

            PagesRange = txtSettings.PageRange;
            Encoding = txtSettings.Encoding;
            DrawBorder = txtSettings.DrawBorder;
            BorderType = txtSettings.BorderType;
            KillSpaceLines = txtSettings.KillSpaceLines;
            PutFeedPageCode = txtSettings.PutFeedPageCode;
            CutLongLines = txtSettings.CutLongLines;
            ZoomX = txtSettings.ZoomX;
            ZoomY = txtSettings.ZoomY;
        }

        public override StiExportSettings GetExportSettings()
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
        #endregion

        public StiTxtExportSetupControl()
        {
            var encodings = new object[codePages.Length];
            for (int index = 0; index < codePages.Length; index++)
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

            comboBoxEncoding = Store("Encoding", AddRow(labelEncoding, CreateComboBox(encodings)));
            checkBoxDrawBorder = Store("DrawBorder", AddRow(null, new CheckBoxInfo()));
            comboBoxBorderType = Store("BorderType", AddRow(labelBorderType, CreateComboBox()));
            checkBoxKillSpaceLines = Store("KillSpaceLines", AddRow(null, new CheckBoxInfo()));
            checkBoxPutFeedPageCode = Store("PutFeedPageCode", AddRow(null, new CheckBoxInfo()));
            checkBoxCutLongLines = Store("CutLongLines", AddRow(null, new CheckBoxInfo()));
            comboBoxZoomX = Store("ZoomX", AddRow(labelZoomX, CreateComboBox(zooms)));
            comboBoxZoomY = Store("ZoomY", AddRow(labelZoomY, CreateComboBox(zooms)));
            Init();
        }
    }
}
