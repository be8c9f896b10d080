/*
 * Exposes the Word export options as serializable properties, each forwarding to one wrapped
 * settings object that GetSettings returns. The options cover page range, page headers and
 * footers, image quality and resolution, removal of empty space at the bottom, company and
 * last-modified strings, and editing restriction. The editing restriction enum is written by
 * member name through Json.NET. A null or missing constructor argument gives a new settings object
 * with its own defaults.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using System.ComponentModel;

namespace Stimulsoft.Server.Reports.Objects
{
    public class StiWordExportSet : StiExportSet
    {
        #region Properties
        public override StiExportSetIdent Ident => StiExportSetIdent.Word;
        /// <summary>
        /// Goes through the StiPageRangeExportSettings type of the same settings object, so the
        /// range is stored where the export reads it.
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
        /// Declared default false; like every DefaultValue here, it only informs serializers and
        /// designers.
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
        /// Declared defaults are 0.75 for quality and 100 for resolution, forwarded without a range
        /// check.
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
        /// Declared default true; the flag is forwarded unchanged.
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
        /// CompanyString and LastModifiedString declare null as default and are forwarded as given.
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
        /// StringEnumConverter writes this enum by member name; the declared default is No.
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
        #endregion

        #region OverrideMethods
        /// <summary>
        /// Returns the wrapped object itself, carrying all values set here.
        /// </summary>
        public override StiExportSettings GetSettings()
        {
            return this.settings;
        }
        #endregion

        #region Fields
        private StiWord2007ExportSettings settings;
        #endregion

        #region Constructors
        public StiWordExportSet()
            : this(new StiWord2007ExportSettings())
        {
        }
        public StiWordExportSet(StiWord2007ExportSettings settings)
        {
            // A null argument is replaced, so the field is never null when read by a property.
            if (settings == null) settings = new StiWord2007ExportSettings();
            this.settings = settings;
        }
        #endregion
    }
}
