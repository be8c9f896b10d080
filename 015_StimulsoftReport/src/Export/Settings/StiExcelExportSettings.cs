namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the Excel exports; ExcelType chooses the file format.
    /// </summary>
    public class StiExcelExportSettings : StiPageRangeExportSettings, IStiExcelExportSettings
    {
        #region Properties
        /// <summary>
        /// Gets or sets the file format.
        /// </summary>
        public StiExcelType ExcelType { get; set; } = StiExcelType.ExcelBinary;

        /// <summary>
        /// Gets or sets the bands whose components are written (all bands lay out the pages).
        /// </summary>
        public StiDataExportMode DataExportMode { get; set; } = StiDataExportMode.AllBands;

        /// <summary>
        /// Gets or sets whether the data bands only are written.
        /// </summary>
        public bool ExportDataOnly
        {
            get => DataExportMode == StiDataExportMode.Data;
            set => DataExportMode = value ? StiDataExportMode.Data : StiDataExportMode.AllBands;
        }

        /// <summary>
        /// Gets or sets whether the page headers and footers are written for the first page and
        /// the last page only.
        /// </summary>
        public bool UseOnePageHeaderAndFooter { get; set; }

        /// <summary>
        /// Gets or sets whether a page break of the sheet stands where each page begins.
        /// </summary>
        public bool ExportPageBreaks { get; set; }

        /// <summary>
        /// Gets or sets whether the cells keep the fonts, colors, borders and formats of the
        /// components (else values only).
        /// </summary>
        public bool ExportObjectFormatting { get; set; } = true;

        /// <summary>
        /// Gets or sets whether each page is a sheet of its own.
        /// </summary>
        public bool ExportEachPageToSheet { get; set; }

        /// <summary>
        /// Gets or sets the quality (0 to 1) of the JPEG images.
        /// </summary>
        public float ImageQuality { get; set; } = 0.75f;

        /// <summary>
        /// Gets or sets the resolution (dots an inch) of the images of the components.
        /// </summary>
        public float ImageResolution { get; set; } = 100f;

        /// <summary>
        /// Gets or sets the company of the document's properties.
        /// </summary>
        public string CompanyString { get; set; }

        /// <summary>
        /// Gets or sets who last changed the document, of the document's properties.
        /// </summary>
        public string LastModifiedString { get; set; }

        /// <summary>
        /// Gets or sets whether the sheets are protected.
        /// </summary>
        public StiExcel2007RestrictEditing RestrictEditing { get; set; } = StiExcel2007RestrictEditing.No;

        /// <summary>
        /// Gets or sets the password that lifts the protection of the sheets.
        /// </summary>
        public string ProtectionPassword { get; set; }

        /// <summary>
        /// Gets or sets the password that encrypts the document (Excel 2007 and later).
        /// </summary>
        public string EncryptionPassword { get; set; }
        #endregion

        #region Methods
        public override StiExportFormat GetExportFormat()
        {
            switch (ExcelType)
            {
                case StiExcelType.ExcelXml: return StiExportFormat.ExcelXml;
                case StiExcelType.Excel2007: return StiExportFormat.Excel2007;
                default: return StiExportFormat.Excel;
            }
        }
        #endregion

        public StiExcelExportSettings()
        {
        }

        protected StiExcelExportSettings(StiExcelType excelType)
        {
            this.ExcelType = excelType;
        }
    }
}
