namespace Stimulsoft.Base
{
    /// <summary>
    /// The kind of a file: the result type of the task scheduler's run-report action, and the type of a
    /// file item of the server (its templates, documents, exports and data files). An action whose export
    /// format is None is exported in the format of its file type.
    /// </summary>
    public enum StiFileType
    {
        Rdc,
        Cache,
        Pdf,
        Xps,
        Pptx,
        Html5,
        Text,
        Rtf,
        Docx,
        Odt,
        Xls,
        Ods,
        ImagePng,
        Csv,
        Dbf,
        Slk,
        Dif,

        Unknown,
        File,
        Report,
        ReportTemplate,
        ReportSnapshot,
        SnapshotFile,
        PagedDocument,
        Document,
        StiReport,
        Mrt,
        Mdc,
        Export,
        Data,
        Html,
        Word,
        RichText,
        Excel,
        PowerPoint,
        Ppt,
        OpenDocumentWriter,
        OpenDocumentCalc,
        Image,
        Json,
        Xml,
        Xsd,
        Sylk,
        Zip,
        Sta,
        Rms,
        // The Excel 2007 XML file that the server's data export gives.
        Excel2007Xml,
        CSV = Csv,
        DBase = Dbf,
        // The name the server's Excel data source gives its file type.
        Excel2007 = Excel
    }
}
