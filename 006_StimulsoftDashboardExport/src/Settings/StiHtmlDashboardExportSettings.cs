/*
 * Settings for exporting a dashboard to HTML. Format Html maps to StiExportFormat.Html, and
 * ScaleMode is inherited from StiScaleModeExportSettings. ImageQuality, with an initial value of
 * 200, Scale, with 100, and EnableAnimation, with true, add HTML options. Each initializer matches
 * its DefaultValue attribute so that property grids and serializers see the starting values as
 * defaults.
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
    public class StiHtmlDashboardExportSettings : StiScaleModeExportSettings, IStiHtmlDashboardExportSettings
    {
        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        public override StiDashboardExportFormat Format => StiDashboardExportFormat.Html;

        /// <summary>
        /// Gets or sets the image quality for an exported document.
        /// </summary>
        [StiCategory("Common")]
        [Description("The image quality of images which will be exported to a result file.")]
        [DefaultValue(200)]
        [DisplayName("Image Quality")]
        public int ImageQuality { get; set; } = 200;

        /// <summary>
        /// Gets or sets the value indicated a scaling of the report.
        /// </summary>
        [StiCategory("Common")]
        [Description("The scale of an exported document.")]
        [DefaultValue(100)]
        public int Scale { get; set; } = 100;

        /// <summary>
        /// The true initializer matters: without it the bool would start false while
        /// DefaultValue(true) tells a property grid that true is the default, so the two would
        /// disagree.
        /// </summary>
        [StiCategory("Common")]
        [Description("Enables or disables animation of dashboard elements in the exported HTML file.")]
        [DisplayName("Enable Animation")]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool EnableAnimation { get; set; } = true;
        #endregion

        #region ctor
        /// <summary>
        /// Empty because all defaults come from initializers.
        /// </summary>
        public StiHtmlDashboardExportSettings()
        {

        }
        #endregion

        #region IStiDashboardExportSettings
        /// <summary>
        /// Forwards to the inherited OpenAfterExport, so interface and class access share one
        /// value.
        /// </summary>
        bool IStiDashboardExportSettings.OpenAfterExport
        {
            get { return OpenAfterExport; }
            set { OpenAfterExport = value; }
        }
        #endregion
    }
}
