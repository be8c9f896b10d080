namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the kind of the content of a resource.
    /// </summary>
    public enum StiResourceType
    {
        Image,
        Xml,
        Xsd,
        Json,
        Csv,
        Excel,
        Dbf,
        Txt,
        Rtf,
        Report,
        ReportSnapshot,
        Pdf,
        Word,
        Gis,
        Map,
        FontTtf,
        FontOtf,
        FontTtc,
        FontEot,
        FontWoff
    }
}
