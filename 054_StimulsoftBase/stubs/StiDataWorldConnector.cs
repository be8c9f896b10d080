// Stand-in: the connector of data.world, a cloud service that is not reached here. It is never available;
// the data.world database (015/stubs) returns it.
namespace Stimulsoft.Base
{
    public class StiDataWorldConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "data.world";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }
        #endregion

        public StiDataWorldConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
