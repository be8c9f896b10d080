// Stand-in (with StiCloudDialogWindow): what the Google Docs window was opened for.
namespace Stimulsoft.Cloud.GoogleDocs
{
    public enum StiCloudDialogMode
    {
        Open,
        Save
    }
}
