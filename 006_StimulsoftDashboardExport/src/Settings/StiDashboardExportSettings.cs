/*
 * Abstract base for the per-format dashboard export settings. Each subclass supplies Format, and
 * both GetExportFormat and the Ident property turn it into the engine's StiExportFormat through
 * StiExportFormatHelper. It also holds flags shared by every format for single-element,
 * single-page, default-filter and border rendering; StiBorderExportHelper reads RenderBorders. The
 * Editor and TypeConverter attributes drive property-grid editing, and JsonIgnore keeps the
 * derived Ident out of JSON. The inherited OpenAfterExport is also exposed through
 * IStiDashboardExportSettings.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using System.Drawing.Design;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public abstract class StiDashboardExportSettings : StiExportSettings, IStiDashboardExportSettings
    {
        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        [Browsable(false)]
        public abstract StiDashboardExportFormat Format { get; }

        /// <summary>
        /// Gets an export format.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override StiExportFormat Ident => GetExportFormat();

        /// <summary>
        /// Stored only, with no initializer, so it starts false, which matches its DefaultValue.
        /// </summary>
        [StiCategory("Common")]
        [Description("Enables or disables exporting a single dashboard element to the entire page.")]
        [DisplayName("Render Single Element")]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool RenderSingleElement { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to render only first page or not.
        /// </summary>
        [StiCategory("Common")]
        [Description("Enables or disables exporting only the first page if elements require multiple pages to be rendered.")]
        [DisplayName("Render Single Page")]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual bool RenderSinglePage { get; set; }

        /// <summary>
        /// Enables or disables applying of default filters.
        /// </summary>
        [StiCategory("Common")]
        [Description("Applies default filters to dashboard elements.")]
        [DisplayName("Apply Default Filters")]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool ApplyDefaultFilters { get; set; }

        /// <summary>
        /// Viewport width, settable only inside this assembly and hidden from public callers; it
        /// stays 0 until assigned.
        /// </summary>
        internal double ViewportWidth { get; set; }

        /// <summary>
        /// Viewport height, with the same internal access as the width and starting at 0.
        /// </summary>
        internal double ViewportHeight { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns export format.
        /// </summary>
        public override StiExportFormat GetExportFormat()
        {
            // The result depends only on the abstract Format, so a subclass whose Format has no
            // mapping makes this throw StiTypeNotRecognizedException.
            return Helpers.StiExportFormatHelper.Convert(Format);
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether to render borders or not.
        /// </summary>
        [StiCategory("Common")]
        [Description("Enables or disables rendering of the defined element borders.")]
        [DisplayName("Render Borders")]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool RenderBorders { get; set; } = true;

        #region ctor
        /// <summary>
        /// Protected, so only format-specific subclasses can be created. RenderBorders is already
        /// true here because its initializer runs first.
        /// </summary>
        protected StiDashboardExportSettings()
        {

        }
        #endregion

        #region IStiDashboardExportSettings
        /// <summary>
        /// Explicit interface implementation that forwards to the inherited OpenAfterExport, so
        /// reads and writes through the interface and through the class use the same value.
        /// </summary>
        bool IStiDashboardExportSettings.OpenAfterExport
        {
            get { return OpenAfterExport; }
            set { OpenAfterExport = value; }
        }
        #endregion
    }
}
