using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for JSON served over HTTP: one GET of the address under the "Url" key of the connection string; the
    /// tables of the answer, as the JSON-to-DataSet converter makes them, are the collections of the connection.
    /// </summary>
    public class ZenmezaHttpConnector : StiNoSqlDataConnector
    {
        #region Fields
        private DataSet dataSet;
        #endregion

        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.HttpDataSource;

        public override string Name => "HTTP";

        /// <summary>
        /// The connector needs no driver.
        /// </summary>
        public override bool IsAvailable => true;

        /// <summary>
        /// The address of the JSON.
        /// </summary>
        protected virtual string Url => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Url");
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return "Url=https://myServerAddress/myData.json";
        }

        public override List<string> GetTableNames()
        {
            return GetDataSet().Tables.Cast<DataTable>().Select(t => t.TableName).ToList();
        }

        /// <summary>
        /// Returns null when the answer has no table with that name.
        /// </summary>
        public override DataTable GetDataTable(string collectionName)
        {
            return GetDataSet().Tables[collectionName];
        }

        /// <summary>
        /// Adds the headers of the request besides Accept.
        /// </summary>
        protected virtual void AddHeaders(HttpRequestMessage request)
        {
        }

        /// <summary>
        /// Reads the JSON once for the connector; an answer other than success throws.
        /// </summary>
        private DataSet GetDataSet()
        {
            if (dataSet != null) return dataSet;

            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, Url))
            {
                request.Headers.Accept.ParseAdd("application/json");
                AddHeaders(request);

                using (var response = client.SendAsync(request).GetAwaiter().GetResult())
                {
                    response.EnsureSuccessStatusCode();
                    var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return dataSet = StiJsonToDataSetConverterV3.GetDataSet(text) ?? new DataSet();
                }
            }
        }
        #endregion

        #region Constructors
        public ZenmezaHttpConnector(string connectionString = null) : base(connectionString)
        {
        }
        #endregion
    }
}
