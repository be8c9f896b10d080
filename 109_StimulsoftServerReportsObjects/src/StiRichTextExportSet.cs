/*
 * Exposes the RTF export options as serializable properties, each forwarding to one wrapped
 * settings object that GetSettings returns unchanged. The options cover page range, code page,
 * export mode, page headers and footers, image quality and resolution, removal of empty space at
 * the bottom, and PNG image storage. The export mode enum is written by member name through
 * Json.NET. A null or missing constructor argument gives a new settings object with its own
 * defaults.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiRichTextExportSet : StiExportSet
    {
        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.RichText;
        /// <summary>
        /// Reached through the StiPageRangeExportSettings type of the same settings object.
        /// </summary>
        public virtual StiPagesRange PageRange
        {
            get
            {
                return ((StiPageRangeExportSettings)this.settings).PageRange;
            }
            set
            {
                ((StiPageRangeExportSettings)this.settings).PageRange = value;
            }
        }
        /// <summary>
        /// Declared default 0. Any int is forwarded without a range check.
        /// </summary>
        [DefaultValue(0)]
        public int CodePage
        {
            get
            {
                return this.settings.CodePage;
            }
            set
            {
                this.settings.CodePage = value;
            }
        }
        /// <summary>
        /// StringEnumConverter writes this enum by member name, so the serialized value depends on
        /// member names, not their numbers; the declared default is Table.
        /// </summary>
        [DefaultValue(StiRtfExportMode.Table)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiRtfExportMode ExportMode
        {
            get
            {
                return this.settings.ExportMode;
            }
            set
            {
                this.settings.ExportMode = value;
            }
        }
        [DefaultValue(false)]
        public bool UsePageHeadersAndFooters
        {
            get
            {
                return this.settings.UsePageHeadersAndFooters;
            }
            set
            {
                this.settings.UsePageHeadersAndFooters = value;
            }
        }
        /// <summary>
        /// (float)0.75 and (float)100 are the same values as 0.75f and 100f in the other export
        /// sets.
        /// </summary>
        [DefaultValue((float)0.75)]
        public float ImageQuality
        {
            get
            {
                return this.settings.ImageQuality;
            }
            set
            {
                this.settings.ImageQuality = value;
            }
        }
        [DefaultValue((float)100)]
        public float ImageResolution
        {
            get
            {
                return this.settings.ImageResolution;
            }
            set
            {
                this.settings.ImageResolution = value;
            }
        }
        [DefaultValue(true)]
        public bool RemoveEmptySpaceAtBottom
        {
            get
            {
                return this.settings.RemoveEmptySpaceAtBottom;
            }
            set
            {
                this.settings.RemoveEmptySpaceAtBottom = value;
            }
        }
        /// <summary>
        /// Declared default false; the flag is forwarded unchanged.
        /// </summary>
        [DefaultValue(false)]
        public bool StoreImagesAsPng
        {
            get
            {
                return this.settings.StoreImagesAsPng;
            }
            set
            {
                this.settings.StoreImagesAsPng = value;
            }
        }
        #endregion

        #region OverrideMethods
        /// <summary>
        /// Returns the wrapped object itself, already carrying every change made through the
        /// properties.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }
        #endregion

        #region Fields
        private StiRtfExportSettings settings;
        #endregion

        #region Constructors
        public StiRichTextExportSet()
            : this(new StiRtfExportSettings())
        {
        }
        public StiRichTextExportSet(StiRtfExportSettings settings)
        {
            // A null argument is replaced, so the field is never null when a property is used.
            if (settings == null) settings = new StiRtfExportSettings();
            this.settings = settings;
        }
        #endregion
    }
}
