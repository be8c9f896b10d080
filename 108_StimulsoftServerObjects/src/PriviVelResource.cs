/*
 * Database record that stores a binary resource together with its byte size and checksum, and
 * indexes PartitionKey so records can be looked up by partition.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Objects
{
    public class PriviVelResource : StiKeyObject
    {
        #region Properties

        [StiTableIndex]
        public string PartitionKey { get; set; }

        public long Size { get; set; }

        public string CheckSum { get; set; }

        public byte[] Resource { get; set; }
        #endregion
    }
}
