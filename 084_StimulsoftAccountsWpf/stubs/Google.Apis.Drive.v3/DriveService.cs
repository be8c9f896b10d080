// Stand-in: the service of the Google Drive v3 client library (Google.Apis.Drive.v3, which the package list does not hold),
// with the members that the accounts' Google Drive client calls. Google Drive is not reached: each request of its
// files refuses (not signed in).
using Google.Apis.Http;
using Google.Apis.Services;

namespace Google.Apis.Drive.v3
{
    public class DriveService
    {
        public IConfigurableHttpClientInitializer HttpClientInitializer { get; }

        public FilesResource Files { get; } = new FilesResource();

        public static class Scope
        {
            public const string Drive = "https://www.googleapis.com/auth/drive";
        }

        public DriveService(BaseClientService.Initializer initializer)
        {
            HttpClientInitializer = initializer.HttpClientInitializer;
        }
    }
}
