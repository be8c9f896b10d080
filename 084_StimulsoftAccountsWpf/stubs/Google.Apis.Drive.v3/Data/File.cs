// Stand-in: a file of the Google Drive v3 client library (Google.Apis.Drive.v3, which the package list does not hold), with
// the fields that the accounts' Google Drive pages read. Google Drive is not reached, so none comes from it.
using System;
using System.Collections.Generic;

namespace Google.Apis.Drive.v3.Data
{
    public class File
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string MimeType { get; set; }

        public string FileExtension { get; set; }

        public DateTime? ModifiedTime { get; set; }

        public IList<string> Parents { get; set; }

        public long? Size { get; set; }
    }
}
