/*
 * Exposes the plain-text export options as serializable properties backed by one wrapped settings
 * object. That object is returned by GetSettings and receives every change made through the
 * properties. The encoding is the only property that is converted, between an Encoding on the
 * settings and a string on this set, through StiExportSetHelper. The border type enum is written
 * by member name through Json.NET. A null or missing constructor argument is replaced by a new
 * settings object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.ComponentModel;
using System.Text;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiTextExportSet : StiExportSet
    {
        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Text;
        /// <summary>
        /// Uses the StiPageRangeExportSettings type of the same settings object.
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
        /// Carries no DefaultValue attribute. Each read converts the settings' Encoding to a string
        /// and each write converts back, so a value round-trips only as far as the two
        /// StiExportSetHelper conversions agree.
        /// </summary>
        public string Encoding
        {
            get
            {
                return StiExportSetHelper.ConvertEncodingToString(settings.Encoding);
            }
            set
            {
                settings.Encoding = StiExportSetHelper.ConvertStringToEncoding(value);
            }
        }
        /// <summary>
        /// Declared default true; the flag is forwarded unchanged.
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
        /// Serialized by member name; the declared default is UnicodeSingle.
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
        /// KillSpaceLines, KillSpaceGraphLines, PutFeedPageCode and CutLongLines below all declare
        /// true as default and forward unchanged.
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
        /// ZoomX and ZoomY declare 1 as default. Any float is forwarded without a range check.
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
        /// UseEscapeCodes declares false and EscapeCodesCollectionName declares null. Each is
        /// forwarded on its own, with no check that a collection name is set when escape codes are
        /// enabled.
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
        #endregion

        #region OverrideMethods
        /// <summary>
        /// Returns the wrapped object, already holding every value set through this class.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }
        #endregion

        #region Fields
        private StiTxtExportSettings settings;
        #endregion

        #region Constructors
        public StiTextExportSet()
            : this(new StiTxtExportSettings())
        {
        }
        public StiTextExportSet(StiTxtExportSettings settings)
        {
            // A null argument is replaced, so the accessors never meet a null field.
            if (settings == null) settings = new StiTxtExportSettings();
            this.settings = settings;
        }
        #endregion
    }
}
