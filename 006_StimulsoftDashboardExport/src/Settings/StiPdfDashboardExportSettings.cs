/*
 * Settings for exporting a dashboard to PDF. Format Pdf maps to StiExportFormat.Pdf, and the
 * output page is described by PaperSize, A4 unless set, and Orientation, Portrait unless set.
 * ScaleMode is overridden so PDF output starts in Viewport mode instead of the Standard mode set
 * by StiScaleModeExportSettings. AutoPrint and ImageQuality, with an initial value of 200, add
 * document options, and the shared flags come from StiDashboardExportSettings.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Printing;

namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public class StiPdfDashboardExportSettings : StiScaleModeExportSettings, IStiPdfDashboardExportSettings
    {
        #region IStiPdfDashboardExportSettings

        /// <summary>
        /// The overriding auto-property has its own backing field, so reads return Viewport even
        /// though the base initializer still stores Standard in the base field. The initializer and
        /// DefaultValue must change together, or a property grid will mark the starting value as
        /// modified.
        /// </summary>
        [DefaultValue(StiDashboardScaleMode.Viewport)]
        public override StiDashboardScaleMode ScaleMode { get; set; } = StiDashboardScaleMode.Viewport;

        #endregion

        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        public override StiDashboardExportFormat Format => StiDashboardExportFormat.Pdf;

        /// <summary>
        /// Starts false, matching its DefaultValue. This class only stores the flag and does not
        /// act on it.
        /// </summary>
        [StiCategory("Common")]
        [Description("Indicates that an exported document will start printing after opening.")]
        [DisplayName("Auto Print")]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool AutoPrint { get; set; }

        /// <summary>
        /// Gets or sets the image quality for an exported document.
        /// </summary>
        [DefaultValue(200)]
        [DisplayName("Image Quality")]
        [StiCategory("Common")]
        [Description("The image quality of images which will be exported to a result file.")]
        public int ImageQuality { get; set; } = 200;

        /// <summary>
        /// Uses PaperKind from System.Drawing.Printing. A4 is both the initializer and the declared
        /// default, so an untouched object reports no change here.
        /// </summary>
        [StiCategory("Common")]
        [Description("The page size of a result document.")]
        [DisplayName("Paper Size")]
        [DefaultValue(PaperKind.A4)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public PaperKind PaperSize { get; set; } = PaperKind.A4;

        /// <summary>
        /// Uses the report components' StiPageOrientation. Portrait is both the initial and the
        /// declared default.
        /// </summary>
        [StiCategory("Common")]
        [Description("The page orientation of a resulting document.")]
        [DefaultValue(Report.Components.StiPageOrientation.Portrait)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public Report.Components.StiPageOrientation Orientation { get; set; } = Report.Components.StiPageOrientation.Portrait;
        #endregion

        #region ctor
        /// <summary>
        /// Empty because the Viewport, A4, Portrait and 200 defaults all come from initializers.
        /// </summary>
        public StiPdfDashboardExportSettings()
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
