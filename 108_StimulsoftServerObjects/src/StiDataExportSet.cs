using Stimulsoft.Report.Export;
using System.Text;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Data preset; its DataType decides which of the Csv, Dif, Dbf, Sylk, Xml or Json file types
    /// it fits in StiExportSetHelper.Allow.
    /// </summary>
    public class StiDataExportSet : StiExportSet
    {
        private StiDataExportSettings settings;
        public override StiExportSetIdent Ident => StiExportSetIdent.Data;

        public virtual Report.Export.StiPagesRange PageRange
        {
            get => settings.PageRange;
            set => settings.PageRange = value;
        }

        /// <summary>
        /// Changing DataType changes which specific data file types this preset is accepted for.
        /// </summary>
        [DefaultValue(StiDataType.Csv)]
        [JsonConverter(typeof(StringEnumConverter))]
        public virtual StiDataType DataType
        {
            get => settings.DataType;
            set => settings.DataType = value;
        }

        /// <summary>
        /// Gets or sets data export mode (render the data from the report or with help of the query of the data adapter).
        /// </summary>
        [DefaultValue(StiDataExportMode.Data)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiDataExportMode DataExportMode
        {
            get => settings.DataExportMode;
            set => settings.DataExportMode = value;
        }

        /// <summary>
        /// Gets or sets a Encoding for a data export in a text formats (CSV, DIF, SYLK).
        /// </summary>
        public string Encoding
        {
            // Encoding goes through the same name mapping as the HTML preset, so encodings it does
            // not recognise are stored as "Default".
            get => StiExportSetHelper.ConvertEncodingToString(settings.Encoding);
            set => settings.Encoding = StiExportSetHelper.ConvertStringToEncoding(value);
        }

        /// <summary>
        /// Gets or sets a value than export data only.
        /// </summary>
        [DefaultValue(false)]
        public bool ExportDataOnly
        {
            get => settings.ExportDataOnly;
            set => settings.ExportDataOnly = value;
        }

        /// <summary>
        /// Gets or sets the code page by using when the DBF files will be exported.
        /// </summary>
        [DefaultValue(StiDbfCodePages.Default)]
        [JsonConverter(typeof(StringEnumConverter))]
        public StiDbfCodePages CodePage
        {
            get => settings.CodePage;
            set => settings.CodePage = value;
        }

        /// <summary>
        /// Gets or sets a separator string for a data export in a text formats (CSV, DBF).
        /// </summary>
        public string Separator
        {
            // Separator has no DefaultValue, so its starting value comes only from the wrapped
            // settings.
            get => settings.Separator;
            set => settings.Separator = value;
        }

        /// <summary>
        /// Gets or sets a bool value which allows to skip names for columns in a column headers of exported table.
        /// </summary>
        [DefaultValue(false)]
        public bool SkipColumnHeaders
        {
            get => settings.SkipColumnHeaders;
            set => settings.SkipColumnHeaders = value;
        }

        /// <summary>
        /// Gets or sets value than export data text fields must use default system codepage for converting.
        /// </summary>
        [DefaultValue(true)]
        public bool UseDefaultSystemEncoding
        {
            get => settings.UseDefaultSystemEncoding;
            set => settings.UseDefaultSystemEncoding = value;
        }

        /// <summary>
        /// The live settings instance is returned, not a copy.
        /// </summary>
        public override StiExportSettings GetSettings() => this.settings;

        public StiDataExportSet() : this(new StiDataExportSettings()) { }

        /// <summary>
        /// A null argument is replaced with fresh settings, so DataType and every other property
        /// always read from a real object.
        /// </summary>
        public StiDataExportSet(StiDataExportSettings settings)
        {
            if (settings == null)
                settings = new StiDataExportSettings();

            this.settings = settings;
        }
    }
}
