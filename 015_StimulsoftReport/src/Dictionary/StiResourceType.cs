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
        /// A report template kept in the report (the drill-down pages of the interaction editor's gallery).
        /// </summary>
        CachedReport,

        /// <summary>
        /// A rendered report kept in the report (the drill-down pages of the interaction editor's gallery).
        /// </summary>
        CachedRenderedReport
    }
}
