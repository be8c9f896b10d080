// Stand-in: the connector of QuickBooks Online, a cloud service that is not reached here (its
// sign-in and data come from the service). It is never available, so the designer's data editors
// never offer it; the QuickBooks database (015/stubs) returns it. The designer's connection window
// edits its sign-in fields; the steps that would ask the service for codes and tokens refuse.
namespace Stimulsoft.Base
{
    public class StiQuickBooksConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "QuickBooks";

        public override bool IsAvailable => false;

        public bool UseApp { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string RedirectURL { get; set; }

        public string AuthorizationCode { get; set; }

        public string RealmId { get; set; }

        public string AccessToken { get; set; }

        public string RefreshToken { get; set; }
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }

        public void FillAuthorizationCode()
        {
            throw new System.NotSupportedException("QuickBooks Online is not reached.");
        }

        public void FillTokens()
        {
            throw new System.NotSupportedException("QuickBooks Online is not reached.");
        }

        public void RefreshAccessToken()
        {
            throw new System.NotSupportedException("QuickBooks Online is not reached.");
        }
        #endregion

        public StiQuickBooksConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
