/*
 * Gives the desktop application access to a user's Google Drive: listing, searching, reading
 * metadata, uploading, replacing, deleting and downloading files, and creating folders. Every
 * operation first calls GetServiceAsync. It returns one DriveService kept in a static field, built
 * from tokens saved on disk and a client secret fetched from the account server. When tokens are
 * missing or cannot be refreshed, it falls back to the interactive OAuth dialog of
 * StiGoogleDriveService. File metadata fetched by id is kept in a static cache, which
 * GetFullPathAsync and the id-based download reuse.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Google.Apis.Http;
using Google.Apis.Services;
using Google.Apis.Upload;
using Google.Apis.Util.Store;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiUserCommands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    using Data = global::Google.Apis.Drive.v3.Data;

    internal class StiGoogleDriveClient : IStiCloudDriveClient
    {
        #region Private fields

        /// <summary>
        /// Metadata cache keyed by file id and shared by all instances. GetFileAsync fills it only
        /// for files that have a parent, so a root folder is fetched again on each request.
        /// </summary>
        static Dictionary<string, Data.File> files = new Dictionary<string, Data.File>();
        /// <summary>
        /// The one authorized Drive client, shared by all instances. It is null until first built.
        /// It is reset to null after a Forbidden listing and before a re-authorization, so the next
        /// call rebuilds it.
        /// </summary>
        static DriveService driveService = null;
        /// <summary>
        /// Decrypted client secret, fetched from the server once by GetClientSecretAsync and then
        /// reused.
        /// </summary>
        static string clientSecret = null;

        #endregion

        #region Methods

        /// <summary>
        /// Returns the shared Drive client, building or re-authorizing it as needed. After a
        /// successful sign-in dialog the method calls itself with retry false, so a second failed
        /// refresh does not reopen the dialog. It returns null when a cached credential cannot be
        /// refreshed and no sign-in succeeds. A cancelled dialog surfaces as
        /// StiGoogleAuthCanceledException, thrown by ProcessOAuthAsync.
        /// </summary>
        private async Task<DriveService> GetServiceAsync(bool retry = true)
        {
            if (driveService != null)
            {
                // Only a UserCredential is checked for expiry; with any other initializer the
                // cached service is returned as is.
                var tokens = driveService.HttpClientInitializer as UserCredential;

                if (tokens != null && tokens.Token.IsExpired(global::Google.Apis.Util.SystemClock.Default))
                {
                    // A successful refresh updates the credential in place, so the same service
                    // object stays usable.
                    if (await tokens.RefreshTokenAsync(CancellationToken.None)) return driveService;

                    var oauthService = new StiGoogleDriveService(IntPtr);
                    if (retry && await oauthService.ProcessOAuthAsync())
                    {
                        // The cached client still holds the old credential. It is dropped so that
                        // the recursive call rebuilds it from the tokens the dialog just saved.
                        StiGoogleDriveClient.driveService = null;
                        return await this.GetServiceAsync(false);
                    }

                    return null;
                }

                return driveService;
            }

            // No cached client, so start from the tokens saved by an earlier sign-in.
            StiGoogleToken token = StiGoogleCloudHelper.LoadTokensFromFile();
            if (token == null)
            {
                // This local hides the static field of the same name; here it is only the sign-in
                // helper.
                var driveService = new StiGoogleDriveService(IntPtr);
                if (await driveService.ProcessOAuthAsync())
                    return await this.GetServiceAsync(false);

                return null;
            }

            // Only the access and refresh tokens come from the file. The refresh token is what
            // lets the credential obtain a new access token below.
            var tokenResponse = new TokenResponse()
            {
                AccessToken = token.AccessToken,
                RefreshToken = token.RefreshToken,
            };

            string applicationName = "Stimulsoft Desktop";
            string username = "drive.user@mail.example";
            // Hides the static field of the same name; the value is the cached or server-fetched
            // secret.
            string clientSecret = await GetClientSecretAsync();

            // The flow supplies the client id, the secret and the full Drive scope that token
            // refresh needs. Its FileDataStore is named after the application.
            var initializers = new GoogleAuthorizationCodeFlow.Initializer
            {
                ClientSecrets = new ClientSecrets
                {
                    ClientId = "YOUR_GOOGLE_CLIENT_ID",
                    ClientSecret = clientSecret
                },
                Scopes = new[] { DriveService.Scope.Drive },
                DataStore = new FileDataStore(applicationName, false)
            };

            var flow = new GoogleAuthorizationCodeFlow(initializers);
            var credential = new UserCredential(flow, username, tokenResponse);

            // Any refresh error counts as a failed refresh. When refresh fails and retry is still
            // allowed, the user is asked to sign in again and the method restarts with retry
            // false. Otherwise the client below is built with the credential as it stands.
            if (credential.Token.IsExpired(global::Google.Apis.Util.SystemClock.Default))
            {
                var resultRefresh = false;
                try
                {
                    resultRefresh = await credential.RefreshTokenAsync(CancellationToken.None);
                }
                catch
                { }

                if (!resultRefresh && retry)
                {
                    var driveService = new StiGoogleDriveService(IntPtr);
                    if (await driveService.ProcessOAuthAsync())
                        return await this.GetServiceAsync(false);
                }
            }

            // Kept for all later calls and instances until it is reset.
            StiGoogleDriveClient.driveService = new DriveService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = applicationName,
            });

            return StiGoogleDriveClient.driveService;
        }

        /// <summary>
        /// Returns the client secret needed by the authorization flow. The first call asks the
        /// account server, through StiUserInfo.Connection, for the Google settings of the designer
        /// source and decrypts the returned value. Later calls return the cached string. An empty
        /// result is not reused, so the server is asked again next time.
        /// </summary>
        internal static async Task<string> GetClientSecretAsync()
        {
            if (!string.IsNullOrEmpty(clientSecret))
                return clientSecret;

            var command = new GoogleSettings { Source = "designer" };
            var result = await StiUserInfo.Connection.RunCommandAsync(command) as GoogleSettings;
            clientSecret = StiEncryption.Decrypt(result.ResultBase, "YOUR_ENCRYPTION_KEY");
            return clientSecret;
        }

        /// <summary>
        /// Lists the children of a folder, or of the Drive root when parentId is null or empty. The
        /// list can be narrowed to the given resource types, with folders kept visible. On failure
        /// it returns null. A Forbidden response deletes the saved tokens and clears the shared
        /// client, so the next call signs in again. A cancelled sign-in is rethrown, and any other
        /// error is swallowed.
        /// </summary>
        internal async Task<List<Data.File>> GetDriveItemsAsync(string parentId = "", List<StiResourceType> resourceTypes = null)
        {
            try
            {
                if (string.IsNullOrEmpty(parentId))
                    parentId = "root";

                var service = await GetServiceAsync();

                var listRequest = service.Files.List();
                var mimeTypes = GetMimeTypes(resourceTypes);
                // Folders are always OR-ed in so the user can still navigate. Example: types [Csv,
                // Pdf] append " and (mimeType = 'text/csv' or mimeType='application/pdf' or
                // mimeType = 'application/vnd.google-apps.folder')" after "'root' in parents".
                if (!string.IsNullOrEmpty(mimeTypes)) mimeTypes = " and (" + mimeTypes + " or mimeType = 'application/vnd.google-apps.folder')";
                listRequest.Q = "'" + EscapeQueryValue(parentId) + "' in parents" + mimeTypes;
                // files(*) requests every field of each file, so callers can read parents, size
                // and other metadata without extra requests.
                listRequest.Fields = "nextPageToken, files(*)";

                var response = await listRequest.ExecuteAsync();
                var index = response.Files;

                return index.ToList();
            }
            catch (Exception e)
            {
                var exception = e as global::Google.GoogleApiException;
                if (exception != null && exception.HttpStatusCode == System.Net.HttpStatusCode.Forbidden)
                {
                    StiGoogleCloudHelper.DeleteTokensFile();
                    driveService = null;
                }
                else if (e is StiGoogleAuthCanceledException)
                    throw;
            }

            return null;
        }

        /// <summary>
        /// Escapes a value for a single-quoted Drive query literal. Backslashes are doubled before
        /// quotes are escaped, so the backslash added for a quote is not doubled again. For
        /// example, O'Brien becomes O\'Brien. Null becomes an empty string.
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Builds the OR-joined query condition for the requested resource types. Each case adds a
        /// MIME type or file-extension condition; Excel and Image add several joined by or. Types
        /// without a case add nothing. A null list, an empty list or a list with no matching types
        /// gives an empty string, which means no type filter.
        /// </summary>
        private string GetMimeTypes(List<StiResourceType> resourceTypes)
        {
            string mimeTypes = string.Empty;

            if (resourceTypes == null) return mimeTypes;

            foreach (var resourceType in resourceTypes)
            {
                string mimeType = string.Empty;
                switch (resourceType)
                {
                    case StiResourceType.Csv:
                        mimeType = "mimeType = 'text/csv'";
                        break;
                    case StiResourceType.Dbf:
                        mimeType = "fileExtension='dbf'";
                        break;
                    case StiResourceType.Excel:
                        mimeType = "mimeType='application/vnd.openxmlformats-officedocument.spreadsheetml.sheet' or fileExtension='xls'";
                        break;
                    case StiResourceType.FontTtc:
                        mimeType = "fileExtension='ttc'";
                        break;
                    case StiResourceType.FontTtf:
                        mimeType = "fileExtension='ttf'";
                        break;
                    case StiResourceType.Font:
                        mimeType = "fileExtension='otf'";
                        break;
                    case StiResourceType.FontEot:
                        mimeType = "fileExtension='eot'";
                        break;
                    case StiResourceType.FontWoff:
                        mimeType = "fileExtension='woff'";
                        break;
                    case StiResourceType.Gis:
                        mimeType = "fileExtension='gis'";
                        break;
                    case StiResourceType.Image:
                        mimeType = "mimeType='image/jpeg' or mimeType='image/png' or mimeType='image/svg+xml'";
                        break;
                    case StiResourceType.Json:
                        mimeType = "mimeType='application/json'";
                        break;
                    case StiResourceType.Pdf:
                        mimeType = "mimeType='application/pdf'";
                        break;
                    case StiResourceType.Report:
                        mimeType = "fileExtension='mrt'";
                        break;
                    case StiResourceType.ReportSnapshot:
                        mimeType = "fileExtension='mdc'";
                        break;
                    case StiResourceType.Rtf:
                        mimeType = "fileExtension='rtf'";
                        break;
                    case StiResourceType.Txt:
                        mimeType = "mimeType='text/plain'";
                        break;
                    case StiResourceType.Word:
                        mimeType = "mimeType='application/vnd.openxmlformats-officedocument.wordprocessingml.document'";
                        break;
                    case StiResourceType.Xml:
                        mimeType = "mimeType='application/xml'";
                        break;
                    case StiResourceType.XmlSchema:
                        mimeType = "mimeType='text/xml'";
                        break;
                }

                if (!string.IsNullOrEmpty(mimeType))
                {
                    if (string.IsNullOrEmpty(mimeTypes)) mimeTypes = mimeType;
                    else mimeTypes += " or " + mimeType;
                }
            }

            return mimeTypes;
        }

        /// <summary>
        /// Returns the chain of ancestor folders of a file as id/name pairs, ordered from the top
        /// folder down to the direct parent; the file itself is not included. Only the first parent
        /// is followed at each level. Each step goes through GetFileAsync, so cached ancestors cost
        /// no request. Example: a file inside Reports/Sales under the root yields [(root),
        /// (Reports), (Sales)]. A file with no parents yields an empty list.
        /// </summary>
        internal async Task<List<KeyValuePair<string, string>>> GetFullPathAsync(Data.File file)
        {
            var path = new List<KeyValuePair<string, string>>();
            if (file.Parents == null || file.Parents.Count() == 0)
                return path;

            do
            {
                var parent = await GetFileAsync(file.Parents[0]);
                path.Insert(0, new KeyValuePair<string, string>(parent.Id, parent.Name));
                file = parent;
            }
            while (file.Parents != null && file.Parents.Count() != 0);

            return path;
        }

        /// <summary>
        /// Finds files anywhere in the drive whose name contains the text, with no type filter.
        /// Unlike GetDriveItemsAsync, it lets exceptions reach the caller.
        /// </summary>
        internal async Task<List<Data.File>> SearchFileAsync(string text)
        {
            var service = await GetServiceAsync();

            var listRequest = service.Files.List();
            listRequest.Q = "name contains '" + EscapeQueryValue(text) + "'";
            listRequest.Fields = "nextPageToken, files(*)";

            var response = await listRequest.ExecuteAsync();
            var index = response.Files;

            return index.ToList();
        }

        /// <summary>
        /// Returns file metadata by id, limited to id, name, parents and size, taken from the
        /// shared cache when present.
        /// </summary>
        internal async Task<Data.File> GetFileAsync(string id)
        {
            if (files.ContainsKey(id))
                return files[id];

            var service = await GetServiceAsync();

            var listRequest = service.Files.Get(id);
            listRequest.Fields = "id,name,parents,size";

            var file = await listRequest.ExecuteAsync();

            // Files without parents, such as a root folder, are not cached.
            if (file.Parents != null && file.Parents.Count > 0)
                files[id] = file;

            return file;
        }

        /// <summary>
        /// Uploads a new file into a folder with a resumable upload in minimum-size chunks, so
        /// progress events arrive per chunk. The callback gets the percent sent with false, then 1
        /// when the upload starts and 100 with true when it completes. Any final status other than
        /// Completed throws the upload's own exception or an IOException.
        /// </summary>
        internal async Task UploadingFileAsync(string name, string folderId, byte[] byteArray, Action<int, bool> callback)
        {
            Data.File fileMetadata = new Data.File();
            fileMetadata.Name = name;
            fileMetadata.Parents = new List<string> { folderId };

            using (var stream = new MemoryStream(byteArray))
            {
                var service = await GetServiceAsync();

                var request = service.Files.Create(fileMetadata, stream, "application/octet-stream");
                request.ChunkSize = ResumableUpload.MinimumChunkSize;
                request.ProgressChanged += (obj) =>
                {
                    // Example: 262144 of 1048576 bytes sent gives 25.
                    float progress = obj.BytesSent * 100f / byteArray.Length;
                    callback((int)progress, false);
                    if (obj.Status == UploadStatus.Starting)
                        callback(1, false);
                    else if (obj.Status == UploadStatus.Completed)
                        callback(100, true);
                };
                var uploadResult = await request.UploadAsync();
                if (uploadResult.Status != UploadStatus.Completed)
                    throw uploadResult.Exception ?? new IOException("Upload failed.");
            }
        }

        /// <summary>
        /// Replaces the content of an existing file with a resumable upload. The metadata object is
        /// empty, so the name and parents stay as they are. The optional callback receives the
        /// percent sent, 1 at start and 100 on completion. An incomplete upload throws, as in
        /// UploadingFileAsync.
        /// </summary>
        internal async Task UpdateFileAsync(Data.File file, byte[] byteArray, StiProgressDelegate callback)
        {
            string fileId = file.Id;
            Data.File updatedFileMetadata = new Data.File();

            using (var stream = new MemoryStream(byteArray))
            {
                var service = await GetServiceAsync();

                var request = service.Files.Update(updatedFileMetadata, fileId, stream, "application/octet-stream");
                request.ChunkSize = ResumableUpload.MinimumChunkSize;
                request.ProgressChanged += (obj) =>
                {
                    float progress = obj.BytesSent * 100f / byteArray.Length;
                    callback?.Invoke((int)progress);
                    if (obj.Status == UploadStatus.Starting)
                        callback?.Invoke(1);
                    else if (obj.Status == UploadStatus.Completed)
                        callback?.Invoke(100);
                };
                var uploadResult = await request.UploadAsync();
                if (uploadResult.Status != UploadStatus.Completed)
                    throw uploadResult.Exception ?? new IOException("Upload failed.");
            }
        }

        /// <summary>
        /// Deletes the file with the given id; errors from the service reach the caller.
        /// </summary>
        internal async Task DeleteFileAsync(string id)
        {
            var service = await GetServiceAsync();

            await service.Files.Delete(id).ExecuteAsync();
        }

        /// <summary>
        /// Creates a folder under parentId, or under the root when parentId is null or empty.
        /// Returns the new folder's id, or null if the request fails. Only the id field is
        /// requested, and shared drives are accepted.
        /// </summary>
        public async Task<string> CreateFolderAsync(string parentId, string folderName)
        {
            if (string.IsNullOrEmpty(parentId))
                parentId = "root";

            var folder = new Data.File();
            folder.Parents = new List<string> { parentId };
            folder.Name = folderName;
            // This MIME type is what makes Drive create a folder rather than an empty file.
            folder.MimeType = "application/vnd.google-apps.folder";

            var service = await GetServiceAsync();

            var folderRequest = service.Files.Create(folder);
            folderRequest.Fields = "id";
            folderRequest.SupportsAllDrives = true;
            folderRequest.SupportsTeamDrives = true;

            try
            {
                var folderResponse = await folderRequest.ExecuteAsync();
                return folderResponse.Id;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Downloads the content of a file passed as a Drive file object; its Size is the
        /// denominator of the progress percentage. The optional tokenObj must be a boxed
        /// CancellationToken. Any exception, a wrong argument type, cancellation or an incomplete
        /// download yields null instead of the stream.
        /// </summary>
        public async Task<MemoryStream> DownloadFileAsync(object fileObj, Action<int, bool> callback, object tokenObj)
        {
            try
            {
                var file = (Data.File)fileObj;
                var id = file.Id;
                var service = await GetServiceAsync();
                var listRequest = service.Files.Get(id);

                var stream = new MemoryStream();
                if (callback != null)
                {
                    listRequest.MediaDownloader.ProgressChanged += (global::Google.Apis.Download.IDownloadProgress obj) =>
                    {
                        // Example: 3000 of 12000 bytes gives 25. Completion also sends 100 with
                        // true.
                        var progress = (float)obj.BytesDownloaded * 100 / file.Size;
                        callback((int)progress, false);
                        if (obj.Status == global::Google.Apis.Download.DownloadStatus.Completed)
                            callback(100, true);
                    };
                }

                global::Google.Apis.Download.IDownloadProgress downloadResult;
                if (tokenObj != null)
                    downloadResult = await listRequest.DownloadAsync(stream, (CancellationToken)tokenObj);
                else
                    downloadResult = await listRequest.DownloadAsync(stream);

                if (downloadResult.Status != global::Google.Apis.Download.DownloadStatus.Completed)
                    return null;

                return stream;
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// Same download, given only the id. The metadata is read first through GetFileAsync,
        /// possibly from the cache, to get the size for the progress percentage.
        /// </summary>
        public async Task<MemoryStream> DownloadFileAsync(string fileId, Action<int, bool> callback, object tokenObj)
        {
            try
            {
                var file = await this.GetFileAsync(fileId);
                var service = await GetServiceAsync();
                var listRequest = service.Files.Get(fileId);

                var stream = new MemoryStream();
                if (callback != null)
                {
                    listRequest.MediaDownloader.ProgressChanged += (obj) =>
                    {
                        var progress = (float)obj.BytesDownloaded * 100 / file.Size;
                        callback((int)progress, false);
                        if (obj.Status == global::Google.Apis.Download.DownloadStatus.Completed)
                            callback(100, true);
                    };
                }

                global::Google.Apis.Download.IDownloadProgress downloadResult;
                if (tokenObj != null)
                    downloadResult = await listRequest.DownloadAsync(stream, (CancellationToken)tokenObj);
                else
                    downloadResult = await listRequest.DownloadAsync(stream);

                if (downloadResult.Status != global::Google.Apis.Download.DownloadStatus.Completed)
                    return null;

                return stream;
            }
            catch
            { }

            return null;
        }

        #endregion

        /// <summary>
        /// Window handle that StiGoogleDriveService uses as the owner of the sign-in dialog.
        /// </summary>
        public IntPtr IntPtr { get; }

        public StiGoogleDriveClient(IntPtr intPtr)
        {
            IntPtr = intPtr;
        }
    }
}
