namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the kind of the content of a resource. A kind's second name (XmlData, TextFromFile…), declared after
    /// it, is the name the designer's dictionary and resource forms give it; files keep the first name (see
    /// Stimulsoft.Base.Serializing.StiEnumNameHelper).
    /// </summary>
    public enum StiResourceType
    {
        Image,
        Xml,
        XmlData = Xml,
        Xsd,
        XmlSchema = Xsd,
        Json,
        Csv,
        Excel,
        Dbf,
        DbfData = Dbf,
        Txt,
        Rtf,
        TextFromFile = Rtf,
        Report,
        ReportFromFile = Report,
        ReportSnapshot,
        ReportFromString = ReportSnapshot,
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
        FileFromMaps = CustomMap,

        /// <summary>
        /// A file of another kind, kept as its bytes and read through its resource link (the data files that
        /// the AI assistant's commands add).
        /// </summary>
        File,

        /// <summary>
        /// Not known yet: the resource form of a new resource, before its file tells its type.
        /// </summary>
        Unknown,

        /// <summary>
        /// A font of one of the font kinds: the resource form of a new font, before its file tells which.
        /// </summary>
        Font,

        /// <summary>
        /// A report template kept in the report (the drill-down pages of the interaction editor's gallery).
        /// </summary>
        CachedReport,

        /// <summary>
        /// A rendered report kept in the report (the drill-down pages of the interaction editor's gallery).
        /// </summary>
        CachedRenderedReport,

        /// <summary>
        /// Kinds that the V3 WPF designer's resource window names.
        /// </summary>
        Html,
        DataSet,
        Resx,
        HelpFile
    }
}
