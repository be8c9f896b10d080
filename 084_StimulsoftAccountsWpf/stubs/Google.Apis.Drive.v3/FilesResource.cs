// Stand-in: the files of the Google Drive v3 client library (Google.Apis.Drive.v3, which the package list does not hold),
// with the requests that the accounts' Google Drive client makes. Google Drive is not reached: each request refuses
// (a GoogleApiException: not signed in) and reports no progress.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Google.Apis.Download;
using Google.Apis.Upload;

namespace Google.Apis.Drive.v3
{
    public class FilesResource
    {
        private static Exception Refuse() => new GoogleApiException("drive", "Google Drive is not reached: not signed in.");

        public ListRequest List() => new ListRequest();

        public GetRequest Get(string fileId) => new GetRequest();

        public CreateRequest Create(Data.File body) => new CreateRequest();

        public CreateMediaUpload Create(Data.File body, Stream stream, string contentType) => new CreateMediaUpload();

        public UpdateMediaUpload Update(Data.File body, string fileId, Stream stream, string contentType) => new UpdateMediaUpload();

        public DeleteRequest Delete(string fileId) => new DeleteRequest();

        public class ListRequest
        {
            public string Q { get; set; }

            public string Fields { get; set; }

            public Task<Data.FileList> ExecuteAsync() => Task.FromException<Data.FileList>(Refuse());
        }

        public class GetRequest
        {
            public string Fields { get; set; }

            public MediaDownloaderStandIn MediaDownloader { get; } = new MediaDownloaderStandIn();

            public Task<Data.File> ExecuteAsync() => Task.FromException<Data.File>(Refuse());

            public Task<IDownloadProgress> DownloadAsync(Stream stream) => Task.FromException<IDownloadProgress>(Refuse());

            public Task<IDownloadProgress> DownloadAsync(Stream stream, CancellationToken cancellationToken) => DownloadAsync(stream);
        }

        public class MediaDownloaderStandIn
        {
            public event Action<IDownloadProgress> ProgressChanged { add { } remove { } }
        }

        public class CreateRequest
        {
            public string Fields { get; set; }

            public bool? SupportsAllDrives { get; set; }

            public bool? SupportsTeamDrives { get; set; }

            public Task<Data.File> ExecuteAsync() => Task.FromException<Data.File>(Refuse());
        }

        public class CreateMediaUpload
        {
            public int ChunkSize { get; set; }

            public event Action<IUploadProgress> ProgressChanged { add { } remove { } }

            public Task<IUploadProgress> UploadAsync() => Task.FromException<IUploadProgress>(Refuse());
        }

        public class UpdateMediaUpload
        {
            public int ChunkSize { get; set; }

            public event Action<IUploadProgress> ProgressChanged { add { } remove { } }

            public Task<IUploadProgress> UploadAsync() => Task.FromException<IUploadProgress>(Refuse());
        }

        public class DeleteRequest
        {
            public Task<string> ExecuteAsync() => Task.FromException<string>(Refuse());
        }
    }
}
