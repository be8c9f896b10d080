/*
 * Cloud storage entry that records a file type, which the constructor sets to StiFileType.File.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiFileCloudStorageObject : StiCloudStorageObject
    {
        #region Properties
        public StiFileType FileType { get; set; }
        #endregion

        #region Methods
        public StiFileCloudStorageObject()
        {
            this.FileType = StiFileType.File;
        }
        #endregion
    }
}
