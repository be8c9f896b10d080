/*
 * Holds the image and packaging options for an HTML5 export and turns the state of the combo boxes
 * and check boxes into typed values: an ImageFormat, a resolution, a quality fraction and two
 * flags. The constructor localizes the captions, selects the default entries and then attaches
 * localized tooltips. The getters read the controls each time they are called, so they always
 * reflect the current selection.
 */
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win
{
    [ToolboxItem(false)]
    public partial class StiHtml5ExportSetupControl : UserControl
    {
        #region Properties
        internal bool ContinuousPages => checkBoxContinuousPages.Checked;

        internal ImageFormat ImageFormat
        {
            get
            {
                switch (comboBoxImageFormat.Text)
                {
                    case "BMP":
                        return ImageFormat.Bmp;

                    case "GIF":
                        return ImageFormat.Gif;

                    case "PNG":
                        return ImageFormat.Png;

                    default:
                        // Any other text, including the JPEG entry at index 0, yields Jpeg.
                        return ImageFormat.Jpeg;
                }
            }
        }

        /// <summary>
        /// Strips a percent sign and surrounding spaces before parsing, so "200" gives 200f. Empty
        /// or non-numeric text makes float.Parse throw.
        /// </summary>
        internal float Resolution => float.Parse(comboBoxImageResolution.Text.Replace("%", "").Trim());

        internal float ImageQuality
        {
            get
            {
                // A failed parse leaves value at 0, giving a quality of 0f, while "75" gives
                // 0.75f.
                int.TryParse(comboBoxImageQuality.Text, out int value);
                return value / 100.0f;
            }
        }

        internal bool CompressToArchive => checkBoxCompressToArchive.Checked;
        #endregion

        #region Methods
        private void DoScaling()
        {
        }

        private void Localize()
        {
            labelImageFormat.Text = Loc.GetCleaned("Export", "ImageFormat").Replace("&", "_");
            labelImageQuality.Text = Loc.GetCleaned("Export", "ImageQuality").Replace("&", "_");
            labelResolution.Text = Loc.GetCleaned("Export", "ImageResolution");

            checkBoxCompressToArchive.Text = StiLocalization.Get("Export", "CompressToArchive");
            checkBoxContinuousPages.Text = StiLocalization.Get("Export", "ContinuousPages");
        }

        private void LocalizeSuperToolTip()
        {
            labelImageFormat.SetToolTip(StiLocalization.Get("HelpViewer", "ImageFormat"));
            labelResolution.SetToolTip(StiLocalization.Get("HelpViewer", "ImageResolution"));
            labelImageQuality.SetToolTip(StiLocalization.Get("HelpViewer", "ImageQuality"));

            checkBoxCompressToArchive.SetToolTip(StiLocalization.Get("HelpViewer", "CompressToArchive"));
            checkBoxContinuousPages.SetToolTip(StiLocalization.Get("HelpViewer", "ContinuousPages"));
        }
        #endregion

        /// <summary>
        /// Creates a new instance of StiHtml5ExportSetupControl.
        /// </summary>
        public StiHtml5ExportSetupControl()
        {
            InitializeComponent();

            Localize();
            // Index 0 is JPEG, index 5 is "200" and index 3 is "100", so the getters start at
            // Jpeg, 200f and 1.0f.
            comboBoxImageFormat.SelectedIndex = 0;
            comboBoxImageResolution.SelectedIndex = 5;
            comboBoxImageQuality.SelectedIndex = 3;

            LocalizeSuperToolTip();

            DoScaling();
        }
    }
}
