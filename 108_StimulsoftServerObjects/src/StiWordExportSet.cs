/*
 * Wraps a Word export settings object, exposing its page range, header and footer, image, layout,
 * document-property and editing options as properties that write straight through, and returns
 * that same object from GetSettings for the export. RestrictEditing is written to JSON by enum
 * name. The constructors replace a null argument with new settings, so the properties never see
 * null.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Stimulsoft.Report;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Server.Objects
{
    public class StiWordExportSet : StiExportSet
    {
        private StiWordExportSettings settings;

        public override StiExportSetIdent Ident
        {
            get
            {
                return StiExportSetIdent.Word;
            }
        }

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
        /// False by default per the attribute; stored without regard to the other options.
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
        /// Quality and resolution are passed through with no range check.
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

        /// <summary>
        /// True is only the declared default; the real starting value comes from the settings
        /// object.
        /// </summary>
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
        /// CompanyString and LastModifiedString default to null and are stored as given, with no
        /// formatting or checks.
        /// </summary>
        [DefaultValue(null)]
        public string CompanyString
        {
            get
            {
                return this.settings.CompanyString;
            }
            set
            {
                this.settings.CompanyString = value;
            }
        }

        [DefaultValue(null)]
        public string LastModifiedString
        {
            get
            {
                return this.settings.LastModifiedString;
            }
            set
            {
                this.settings.LastModifiedString = value;
            }
        }

        /// <summary>
        /// Written to JSON as the member name, not its number.
        /// </summary>
        [DefaultValue(StiWord2007RestrictEditing.No)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiWord2007RestrictEditing RestrictEditing
        {
            get
            {
                return this.settings.RestrictEditing;
            }
            set
            {
                this.settings.RestrictEditing = value;
            }
        }

        /// <summary>
        /// Returns the wrapped object itself, the same one the properties write to.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }

        public StiWordExportSet()
            : this(new StiWordExportSettings())
        {
        }

        /// <summary>
        /// A given object is stored as is, so the caller and this set share it.
        /// </summary>
        public StiWordExportSet(StiWordExportSettings settings)
        {
            if (settings == null)
                settings = new StiWordExportSettings();

            this.settings = settings;
        }
    }
}
