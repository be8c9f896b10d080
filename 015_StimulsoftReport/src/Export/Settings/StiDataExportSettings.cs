#region Using directives
using System.Text;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the data export, which writes the contents of the bands as rows and the
    /// components as columns; DataType chooses the format.
    /// </summary>
    public class StiDataExportSettings : StiPageRangeExportSettings, IStiDataExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the format that the data is written in.
        /// </summary>
        public StiDataType DataType { get; set; } = StiDataType.Csv;

        /// <summary>
        /// Gets or sets the bands that give the rows.
        /// </summary>
        public StiDataExportMode DataExportMode { get; set; } = StiDataExportMode.Data;

        /// <summary>
        /// Gets or sets the encoding of the text formats (CSV, DIF, SYLK, XML, JSON).
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(StiEncodingJsonConverter))]
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// Gets or sets whether DIF and SYLK take the data bands only (else all bands).
        /// </summary>
        public bool ExportDataOnly { get; set; }

        /// <summary>
        /// Gets or sets the code page of the DBF file.
        /// </summary>
        public StiDbfCodePages CodePage { get; set; } = StiDbfCodePages.NoDefine;

        /// <summary>
        /// Gets or sets the separator of the values of CSV.
        /// </summary>
        public string Separator { get; set; } = ";";

        /// <summary>
        /// Gets or sets whether CSV leaves out the line of the column headers.
        /// </summary>
        public bool SkipColumnHeaders { get; set; }

        /// <summary>
        /// Gets or sets whether DIF and SYLK are written in the default encoding of the system
        /// instead of Encoding.
        /// </summary>
        public bool UseDefaultSystemEncoding { get; set; } = true;
        #endregion

        public override StiExportFormat GetExportFormat()
        {
            switch (DataType)
            {
                case StiDataType.Dbf: return StiExportFormat.Dbf;
                case StiDataType.Dif: return StiExportFormat.Dif;
                case StiDataType.Sylk: return StiExportFormat.Sylk;
                case StiDataType.Xml: return StiExportFormat.Xml;
                case StiDataType.Json: return StiExportFormat.Json;
                default: return StiExportFormat.Csv;
            }
        }

        public StiDataExportSettings()
        {
        }

        protected StiDataExportSettings(StiDataType dataType)
        {
            this.DataType = dataType;
        }
    }
}
