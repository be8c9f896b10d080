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
        Json = 6
    }
}
