/*
 * Cloud storage entry that adds a path and a display name to StiKeyObject.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiCloudStorageObject : StiKeyObject
    {
        #region Properties
        public string Path { get; set; }

        public string DisplayName { get; set; }
        #endregion
    }
}
