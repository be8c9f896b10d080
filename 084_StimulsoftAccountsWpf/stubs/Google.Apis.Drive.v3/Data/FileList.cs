// Stand-in: a list of files of the Google Drive v3 client library (Google.Apis.Drive.v3, which the package list does not
// hold). Google Drive is not reached, so no list comes from it.
using System.Collections.Generic;

namespace Google.Apis.Drive.v3.Data
{
    public class FileList
    {
        public IList<File> Files { get; set; }

        public string NextPageToken { get; set; }
    }
}
