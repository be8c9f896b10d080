// Stand-in: the connector of GraphQL, a cloud service that is not reached here. It is never available;
// the GraphQL database (015/stubs) returns it.
namespace Stimulsoft.Base
{
    public class StiGraphQLConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "GraphQL";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }
        #endregion

        public StiGraphQLConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
