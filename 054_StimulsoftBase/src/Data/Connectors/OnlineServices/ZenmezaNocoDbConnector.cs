using System.Net.Http;

namespace Stimulsoft.Base.Data.Connectors.OnlineServices
{
    /// <summary>
    /// Connector for a NocoDB server over its REST API: a GET of the end point (the "Endpoint" key, for example
    /// "/api/v2/tables/myTableId/records") on the server (the "Server" key), sending the API token as "xc-token" and
    /// the auth token as "xc-auth"; the tables of the JSON answer ("list", "pageInfo") are the collections.
    /// </summary>
    public class ZenmezaNocoDbConnector : ZenmezaHttpConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.NocoDbDataSource;

        public override string Name => "NocoDB";

        protected override string Url => (GetKey("Server") ?? string.Empty).TrimEnd('/') + "/" + (GetKey("Endpoint") ?? string.Empty).TrimStart('/');
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return "Server=https://myServerAddress;Endpoint=/api/v2/tables/myTableId/records;ApiToken=myApiToken";
        }

        protected override void AddHeaders(HttpRequestMessage request)
        {
            var apiToken = GetKey("ApiToken");
            if (!string.IsNullOrEmpty(apiToken))
                request.Headers.Add("xc-token", apiToken);

            var authToken = GetKey("AuthToken");
            if (!string.IsNullOrEmpty(authToken))
                request.Headers.Add("xc-auth", authToken);
        }

        private string GetKey(string key)
        {
            return StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, key);
        }
        #endregion

        #region Constructors
        public ZenmezaNocoDbConnector(string connectionString = null) : base(connectionString)
        {
        }
        #endregion
    }
}
