// Stand-in: the connector of Firebase, a cloud service that is not reached here. It is never available;
// the Firebase database (015/stubs) returns it.
namespace Stimulsoft.Base
{
    public class StiFirebaseConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "Firebase";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }
        #endregion

        public StiFirebaseConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
