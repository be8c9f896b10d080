namespace Stimulsoft.Cloud.GoogleDocs
{
    /// <summary>
    /// What the cloud dialog is opened for: to open or save a report template or a rendered document
    /// (the Silverlight designer's dialogs name only Open and Save).
    /// </summary>
    public enum StiCloudDialogMode
    {
        OpenReport,
        OpenDocument,
        SaveReport,
        SaveDocument,
        Open,
        Save
    }
}
