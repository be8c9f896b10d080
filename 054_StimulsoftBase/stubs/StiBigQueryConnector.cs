// Stand-in: the connector of BigQuery, a cloud service that is not reached here. It is never available;
// the BigQuery database (015/stubs) returns it.
namespace Stimulsoft.Base
{
    public class StiBigQueryConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "BigQuery";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }
        #endregion

        public StiBigQueryConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
