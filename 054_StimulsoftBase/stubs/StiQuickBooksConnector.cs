// Stand-in: the connector of QuickBooks Online, a cloud service that is not reached here (its
// sign-in and data come from the service). It is never available, so the designer's data editors
// never offer it; the QuickBooks database (015/stubs) returns it.
namespace Stimulsoft.Base
{
    public class StiQuickBooksConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "QuickBooks";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }
        #endregion

        public StiQuickBooksConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
