// Stand-in: the connector of Azure Blob Storage, a cloud service that is not reached here. It is never
// available; its lists of containers and blobs are empty and it knows no blob's content type. The Azure
// Blob Storage database (015/stubs) and its connection form use it.
using System.Collections.Generic;

namespace Stimulsoft.Base
{
    public class StiAzureBlobStorageConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "Azure Blob Storage";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }

        public List<string> GetContainerNamesList()
        {
            return new List<string>();
        }

        public List<string> GetBlobNamesList()
        {
            return new List<string>();
        }

        public string GetBlobContentTypeOrDefault()
        {
            return null;
        }

        public static StiAzureBlobStorageConnector Get(string connectionString = null)
        {
            return new StiAzureBlobStorageConnector(connectionString);
        }
        #endregion

        public StiAzureBlobStorageConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
