/*
 * Exposes HTML export options as JSON-friendly properties that forward to one wrapped
 * StiHtmlExportSettings instance, which the constructor fixes and GetSettings returns. Two
 * properties convert values through StiExportSetHelper instead of passing them through unchanged.
 * Encoding is stored as an Encoding object but read and written as a name. ImageFormat is stored
 * as a System.Drawing format but exposed as StiExportImageFormat.
 */
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Server.Objects
{
    public class StiHtmlExportSet : StiExportSet
    {
        /// <summary>
        /// Never null after construction, and every property reads and writes this one object.
        /// </summary>
        private StiHtmlExportSettings settings;
        public override StiExportSetIdent Ident => StiExportSetIdent.Html;

        public virtual Report.Export.StiPagesRange PageRange
        {
            get => settings.PageRange;
            set => settings.PageRange = value;
        }

        /// <summary>
        /// Gets or sets document type which using while exporting.
        /// </summary>
        [DefaultValue(StiHtmlType.Html)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiHtmlType HtmlType
        {
            get => settings.HtmlType;
            set => settings.HtmlType = value;
        }

        [DefaultValue(0.75f)]
        public float ImageQuality
        {
            get => settings.ImageQuality;
            set => settings.ImageQuality = value;
        }

        [DefaultValue(100f)]
        public float ImageResolution
        {
            get => settings.ImageResolution;
            set => settings.ImageResolution = value;
        }

        /// <summary>
        /// Zoom is a double, while its DefaultValue is given as a float. The attribute only
        /// describes the default and does not set the starting zoom, which comes from the settings
        /// object.
        /// </summary>
        [DefaultValue(1f)]
        public double Zoom
        {
            get => settings.Zoom;
            set => settings.Zoom = value;
        }

        [DefaultValue(StiExportImageFormat.Png)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiExportImageFormat ImageFormat
        {
            // On reading, any System.Drawing format outside the helper's list maps to Bmp, so a
            // format set directly on the wrapped settings may read back differently. Writing Png
            // stores ImageFormat.Png.
            get => StiExportSetHelper.ConvertFromImageFormat(settings.ImageFormat);
            set => settings.ImageFormat = StiExportSetHelper.ConvertToImageFormat(value);
        }

        /// <summary>
        /// Gets or sets a mode for exporting document (to html table format or to html format with separate layers for each pages).
        /// </summary>
        [DefaultValue(StiHtmlExportMode.Table)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiHtmlExportMode ExportMode
        {
            get => settings.ExportMode;
            set => settings.ExportMode = value;
        }

        /// <summary>
        /// Gets or sets a quality of document.
        /// </summary>
        [DefaultValue(StiHtmlExportQuality.High)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiHtmlExportQuality ExportQuality
        {
            get => settings.ExportQuality;
            set => settings.ExportQuality = value;
        }

        /// <summary>
        /// Names are case-sensitive: setting "UTF8" stores Encoding.UTF8, while "utf8" or an
        /// unknown name stores Encoding.Default.
        /// </summary>
        public string Encoding
        {
            get => StiExportSetHelper.ConvertEncodingToString(settings.Encoding);
            set => settings.Encoding = StiExportSetHelper.ConvertStringToEncoding(value);
        }

        [DefaultValue(false)]
        public bool AddPageBreaks
        {
            get => settings.AddPageBreaks;
            set => settings.AddPageBreaks = value;
        }

        [DefaultValue(150)]
        public int BookmarksTreeWidth
        {
            get => settings.BookmarksTreeWidth;
            set => settings.BookmarksTreeWidth = value;
        }

        [DefaultValue(StiHtmlExportBookmarksMode.All)]
        public StiHtmlExportBookmarksMode ExportBookmarksMode
        {
            get => settings.ExportBookmarksMode;
            set => settings.ExportBookmarksMode = value;
        }

        /// <summary>
        /// Gets or sets a boolean value which allows to use styles table.
        /// </summary>
        [DefaultValue(true)]
        public bool UseStylesTable
        {
            get => settings.UseStylesTable;
            set => settings.UseStylesTable = value;
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get => settings.RemoveEmptySpaceAtBottom;
            set => settings.RemoveEmptySpaceAtBottom = value;
        }

        /// <summary>
        /// PageHorAlignment and ExportBookmarksMode carry no StringEnumConverter, so unlike the
        /// enums above they are written as numbers unless the serializer is configured otherwise.
        /// </summary>
        [DefaultValue(StiHorAlignment.Center)]
        public StiHorAlignment PageHorAlignment
        {
            get => settings.PageHorAlignment;
            set => settings.PageHorAlignment = value;
        }

        public bool CompressToArchive
        {
            get => settings.CompressToArchive;
            set => settings.CompressToArchive = value;
        }

        [DefaultValue(true)]
        public bool ContinuousPages
        {
            get => settings.ContinuousPages;
            set => settings.ContinuousPages = value;
        }

        public bool UseEmbeddedImages
        {
            get => settings.UseEmbeddedImages;
            set => settings.UseEmbeddedImages = value;
        }

        public override StiExportSettings GetSettings() => this.settings;

        public StiHtmlExportSet() : this(new StiHtmlExportSettings()) { }

        /// <summary>
        /// The given settings object is stored itself, so options already set on it stay in effect
        /// and later changes through either reference are shared.
        /// </summary>
        public StiHtmlExportSet(StiHtmlExportSettings settings)
        {
            if (settings == null)
                settings = new StiHtmlExportSettings();

            this.settings = settings;
        }
    }
}
