/*
 * Downloads a file into a MemoryStream, identified by a file object or by an id string, reporting
 * progress through an int and bool callback.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Stimulsoft.Base.Server
{
    public interface IStiCloudDriveClient
    {
        Task<MemoryStream> DownloadFileAsync(object fileObj, Action<int, bool> progressAction, object tokenObj);
        Task<MemoryStream> DownloadFileAsync(string fileId, Action<int, bool> progressAction, object tokenObj);
    }
}
