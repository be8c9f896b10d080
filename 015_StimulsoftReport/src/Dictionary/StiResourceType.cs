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

        // Other names of the kinds above, as the designer's dictionary and resource forms name them
        // (files keep the first names: see Stimulsoft.Base.Serializing.StiEnumNameHelper).
        XmlData = Xml,
        XmlSchema = Xsd,
        DbfData = Dbf,
        TextFromFile = Rtf,
        ReportFromFile = Report,
        ReportFromString = ReportSnapshot,
        FileFromMaps = CustomMap
    }
}
