// Stand-in: the connector of Google Analytics, a cloud service that is not reached here. It is never
// available; its lists of accounts, properties, views, metrics and dimensions are empty. The Google
// Analytics database (015/stubs) and its connection form use it.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Base
{
    public class StiGoogleAnalyticsConnector : StiDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.Unknown;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override string Name => "Google Analytics";

        public override bool IsAvailable => false;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return string.Empty;
        }

        public Task<List<KeyValuePair<string, string>>> GetAccountsAsync()
        {
            return Task.FromResult(new List<KeyValuePair<string, string>>());
        }

        public Task<List<KeyValuePair<string, string>>> GetPropertiesAsync(string accountId)
        {
            return Task.FromResult(new List<KeyValuePair<string, string>>());
        }

        public Task<List<KeyValuePair<string, string>>> GetViewsAsync(string accountId, string propertyId)
        {
            return Task.FromResult(new List<KeyValuePair<string, string>>());
        }

        public List<KeyValuePair<string, Dictionary<string, string>>> GetMetrics()
        {
            return new List<KeyValuePair<string, Dictionary<string, string>>>();
        }

        public List<KeyValuePair<string, Dictionary<string, string>>> GetDimensions()
        {
            return new List<KeyValuePair<string, Dictionary<string, string>>>();
        }

        public static StiGoogleAnalyticsConnector Get(string connectionString = null)
        {
            return new StiGoogleAnalyticsConnector(connectionString);
        }
        #endregion

        public StiGoogleAnalyticsConnector(string connectionString = null) : base(connectionString)
        {
        }
    }
}
