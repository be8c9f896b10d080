/*
 * Exposes plain-text export options over one wrapped text export settings object, which
 * GetSettings returns for the export. Most properties pass values straight through. Encoding is
 * the exception: it shows the settings' encoding as a string and converts a string back on each
 * assignment through the export-set helper. Enum options are written to JSON by name, and the
 * constructors make sure the wrapped object is never null.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Stimulsoft.Report;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Server.Objects
{
    public class StiTextExportSet : StiExportSet
    {
        private StiTxtExportSettings settings;

        public override StiExportSetIdent Ident
        {
            get
            {
                return StiExportSetIdent.Text;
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
        /// Every read converts the stored encoding to text and every write converts text to an
        /// encoding, with nothing cached here; how an unknown name is handled depends on
        /// ConvertStringToEncoding. It is the only option here with no DefaultValue attribute.
        /// </summary>
        public string Encoding
        {
            get
            {
                return StiExportSetHelper.ConvertEncodingToString(this.settings.Encoding);
            }
            set
            {
                this.settings.Encoding = StiExportSetHelper.ConvertStringToEncoding(value);
            }
        }

        /// <summary>
        /// BorderType is stored whatever DrawBorder is; this class doesn't link the two.
        /// </summary>
        [DefaultValue(true)]
        public bool DrawBorder
        {
            get
            {
                return this.settings.DrawBorder;
            }
            set
            {
                this.settings.DrawBorder = value;
            }
        }

        /// <summary>
        /// Written to JSON as the member name.
        /// </summary>
        [DefaultValue(StiTxtBorderType.UnicodeSingle)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiTxtBorderType BorderType
        {
            get
            {
                return this.settings.BorderType;
            }
            set
            {
                this.settings.BorderType = value;
            }
        }

        /// <summary>
        /// KillSpaceLines and KillSpaceGraphLines are independent flags, both true by default.
        /// </summary>
        [DefaultValue(true)]
        public bool KillSpaceLines
        {
            get
            {
                return this.settings.KillSpaceLines;
            }
            set
            {
                this.settings.KillSpaceLines = value;
            }
        }

        [DefaultValue(true)]
        public bool KillSpaceGraphLines
        {
            get
            {
                return this.settings.KillSpaceGraphLines;
            }
            set
            {
                this.settings.KillSpaceGraphLines = value;
            }
        }

        /// <summary>
        /// PutFeedPageCode and CutLongLines are plain pass-throughs with no link to the zoom
        /// values.
        /// </summary>
        [DefaultValue(true)]
        public bool PutFeedPageCode
        {
            get
            {
                return this.settings.PutFeedPageCode;
            }
            set
            {
                this.settings.PutFeedPageCode = value;
            }
        }

        [DefaultValue(true)]
        public bool CutLongLines
        {
            get
            {
                return this.settings.CutLongLines;
            }
            set
            {
                this.settings.CutLongLines = value;
            }
        }

        /// <summary>
        /// ZoomX and ZoomY scale independently and are 1 by default; no check here stops zero or
        /// negative values.
        /// </summary>
        [DefaultValue(1f)]
        public float ZoomX
        {
            get
            {
                return this.settings.ZoomX;
            }
            set
            {
                this.settings.ZoomX = value;
            }
        }

        [DefaultValue(1f)]
        public float ZoomY
        {
            get
            {
                return this.settings.ZoomY;
            }
            set
            {
                this.settings.ZoomY = value;
            }
        }

        /// <summary>
        /// Nothing here requires EscapeCodesCollectionName to be set when this flag is true.
        /// </summary>
        [DefaultValue(false)]
        public bool UseEscapeCodes
        {
            get
            {
                return this.settings.UseEscapeCodes;
            }
            set
            {
                this.settings.UseEscapeCodes = value;
            }
        }

        /// <summary>
        /// Defaults to null, so a serializer that skips defaults leaves it out until a name is set.
        /// </summary>
        [DefaultValue(null)]
        public string EscapeCodesCollectionName
        {
            get
            {
                return this.settings.EscapeCodesCollectionName;
            }
            set
            {
                this.settings.EscapeCodesCollectionName = value;
            }
        }

        /// <summary>
        /// Returns the wrapped object itself, so property values set earlier are the ones the
        /// export uses.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }

        public StiTextExportSet()
            : this(new StiTxtExportSettings())
        {
        }

        /// <summary>
        /// A null argument becomes new settings; a non-null one is stored and shared with the
        /// caller.
        /// </summary>
        public StiTextExportSet(StiTxtExportSettings settings)
        {
            if (settings == null)
                settings = new StiTxtExportSettings();

            this.settings = settings;
        }
    }
}
