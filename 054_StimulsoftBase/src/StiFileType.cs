namespace Stimulsoft.Base
{
    /// <summary>
    /// The kind of file that a scheduled run of a report writes (the result type of the task
    /// scheduler's run-report action); an action whose export format is None is exported in the
    /// format of its file type.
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
        Dif
    }
}
