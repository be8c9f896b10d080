/*
 * Wraps an RTF export settings object as a rich-text export set: every property reads and writes
 * that object directly, and GetSettings returns the same object to the export. ExportMode is
 * written to JSON by enum name through StringEnumConverter. The constructors turn a null argument
 * into new settings, so the properties never see null.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Objects
{
    public class StiRichTextExportSet : StiExportSet
    {
        private StiRtfExportSettings settings;

        /// <summary>
        /// Reports RichText although the wrapped settings type is the RTF one.
        /// </summary>
        public override StiExportSetIdent Ident => StiExportSetIdent.RichText;

        public virtual StiPagesRange PageRange
        {
            get
            {
                return this.settings.PageRange;
            }
            set
            {
                this.settings.PageRange = value;
            }
        }

        /// <summary>
        /// The code page is passed through as an int with no check; 0 is only the declared default.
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
        /// Written to JSON as the member name, not its number.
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

        /// <summary>
        /// Stored whatever ExportMode is; this class doesn't relate the two.
        /// </summary>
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
        /// Image quality and resolution pass through unchecked, so out-of-range values reach the
        /// settings unchanged.
        /// </summary>
        [DefaultValue(0.75f)]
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

        [DefaultValue(100f)]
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
        /// StoreImagesAsPng and ImageQuality are separate settings here; nothing in this class ties
        /// one to the other.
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

        /// <summary>
        /// Returns the wrapped object itself, so property changes made before the export are what
        /// it uses.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }

        public StiRichTextExportSet()
            : this(new StiRtfExportSettings())
        {
        }

        /// <summary>
        /// A given object is stored as is and shared with the caller.
        /// </summary>
        public StiRichTextExportSet(StiRtfExportSettings settings)
        {
            if (settings == null)
                settings = new StiRtfExportSettings();

            this.settings = settings;
        }
    }
}
