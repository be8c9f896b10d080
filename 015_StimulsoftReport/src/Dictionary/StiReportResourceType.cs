namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the kind of an image which the report keeps outside its file while it is saved.
    /// </summary>
    public enum StiReportResourceType
    {
        Bitmap,
        Metafile
    }
}
