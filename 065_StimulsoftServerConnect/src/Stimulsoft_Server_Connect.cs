/*
 * Declares callback types for reporting progress and for the create, permission, put and save
 * steps of an upload.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    #region Delegates
    /// <summary>
    /// Receives the current progress value; returning true asks for the work to stop, and
    /// WaitTaskCommand then throws StiStopProgressException.
    /// </summary>
    public delegate bool StiProgressDelegate(float progress);

    public delegate void StiUploadCreateDelegate(string key, string versionKey, long length);

    public delegate Objects.StiResourcePermissions StiUploadGetPermissionsDelegate();

    public delegate void StiUploadPutDelegate(string key, string versionKey, byte[] bytes, long offset);

    public delegate void StiUploadSaveDelegate(string key, string versionKey, byte[] bytes, Objects.StiResourceSaveType type);
    #endregion
}
