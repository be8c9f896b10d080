// Stand-in: the connector of Google Sheets, a cloud service that is not reached here. It is never available;
// the Google Sheets database (015/stubs) returns it.
namespace Stimulsoft.Base
{
    public class StiGoogleSheetsConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "Google Sheets";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }
        #endregion

        public StiGoogleSheetsConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
