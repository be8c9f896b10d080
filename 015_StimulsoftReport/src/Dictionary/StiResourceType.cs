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
        FontWoff,

        /// <summary>
        /// A map of the report's own (its regions in a file); the designer lists it among the maps.
        /// </summary>
        CustomMap,

        /// <summary>
        /// Not known yet: the resource form of a new resource, before its file tells its type.
        /// </summary>
        Unknown,

        /// <summary>
        /// A font of one of the font kinds: the resource form of a new font, before its file tells which.
        /// </summary>
        Font
    }
}
