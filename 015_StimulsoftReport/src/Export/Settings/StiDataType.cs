namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The formats of the data export.
    /// </summary>
    public enum StiDataType
    {
        Csv = 1,
        Dbf = 2,
        Dif = 3,
        Sylk = 4,
        Xml = 5,
        Json = 6,

        /// <summary>
        /// The data of the report as an Excel 2007 table (the server's data export sets).
        /// </summary>
        Excel2007 = 7,

        /// <summary>
        /// The data of the report as an Excel 2007 XML table.
        /// </summary>
        Excel2007Xml = 8
    }
}
