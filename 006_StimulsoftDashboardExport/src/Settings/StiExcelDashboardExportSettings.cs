/*
 * Settings for exporting a dashboard to Excel. Format is Excel, which StiExportFormatHelper maps
 * to StiExportFormat.Excel2007, and ScaleMode comes from StiScaleModeExportSettings with its
 * Standard default. ExportDataOnly and ImageQuality add Excel choices on top of the shared flags.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using System.Drawing.Design;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public class StiExcelDashboardExportSettings : StiScaleModeExportSettings, IStiExcelDashboardExportSettings
    {
        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        [Browsable(false)]
        public override StiDashboardExportFormat Format => StiDashboardExportFormat.Excel;

        /// <summary>
        /// Starts false, matching its DefaultValue. This class only stores the flag and does not
        /// act on it.
        /// </summary>
        [StiCategory("Common")]
        [Description("Specifies that only data will be exported.")]
        [DisplayName("Export Data Only")]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool ExportDataOnly { get; set; }

        /// <summary>
        /// Gets or sets the image quality for an exported document.
        /// </summary>
        [StiCategory("Common")]
        [Description("The image quality of images which will be exported to a result file.")]
        [DefaultValue(200)]
        public int ImageQuality { get; set; } = 200;
        #endregion

        #region ctor
        /// <summary>
        /// No extra setup is needed because every default comes from property initializers.
        /// </summary>
        public StiExcelDashboardExportSettings()
        {
        }
        #endregion

        #region IStiDashboardExportSettings
        /// <summary>
        /// Forwards to the inherited OpenAfterExport, the same as the base class's explicit
        /// implementation.
        /// </summary>
        bool IStiDashboardExportSettings.OpenAfterExport
        {
            get { return OpenAfterExport; }
            set { OpenAfterExport = value; }
        }
        #endregion
    }
}
