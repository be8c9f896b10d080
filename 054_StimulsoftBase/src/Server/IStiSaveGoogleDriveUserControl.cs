namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// The Google Drive page of the Save As menu, made by the accounts assembly.
    /// </summary>
    public interface IStiSaveGoogleDriveUserControl
    {
    }
}
