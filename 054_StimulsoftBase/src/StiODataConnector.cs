using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Connector for an OData service: the connection string is the root address of the service, which is read over HTTP
    /// (its data sources read their entity sets themselves). It holds no driver and no database connection; the test of a
    /// connection reads the service document.
    /// </summary>
    public class StiODataConnector : StiSqlDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.ODataDataSource;

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.ODataDataSource;

        public override string Name => "OData";

        /// <summary>
        /// The service is read with the framework's HTTP client, which is always there.
        /// </summary>
        public override bool IsAvailable => true;

        public override Type SqlType => typeof(DbType);

        public override int DefaultSqlType => (int)DbType.String;
        #endregion

        #region Methods
        public override string GetSampleConnectionString()
        {
            return StiDataOptions.SampleConnectionString.OData;
        }

        /// <summary>
        /// Reads the service document at the root address; a failure comes back as a wrong result with its message.
        /// </summary>
        public override StiTestConnectionResult TestConnection()
        {
            try
            {
                using (var client = new HttpClient())
                using (var request = new HttpRequestMessage(HttpMethod.Get, ConnectionString))
                {
                    request.Headers.Accept.ParseAdd("application/json");

                    using (var response = client.SendAsync(request).GetAwaiter().GetResult())
                        response.EnsureSuccessStatusCode();
                }

                return StiTestConnectionResult.MakeFine();
            }
            catch (Exception exception)
            {
                return StiTestConnectionResult.MakeWrong(exception.InnerException?.Message ?? exception.Message);
            }
        }

        /// <summary>
        /// Returns the columns of an entity set: the properties of its first item (its OData annotations aside), as
        /// text, the type its values travel as.
        /// </summary>
        public List<StiDataColumnSchema> GetColumns(string collectionName)
        {
            var address = ConnectionString.TrimEnd('/') + "/" + collectionName + "?$top=1";
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, address))
            {
                request.Headers.Accept.ParseAdd("application/json");
                var response = client.SendAsync(request).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();

                var token = JToken.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                var items = token["value"] ?? token["d"]?["results"] ?? token["d"];
                var item = (items as JArray)?.FirstOrDefault() as JObject ?? items as JObject;

                return item == null ? new List<StiDataColumnSchema>() : item.Properties()
                    .Where(p => !p.Name.Contains("@") && p.Name != "__metadata")
                    .Select(p => new StiDataColumnSchema(p.Name, typeof(string))).ToList();
            }
        }

        /// <summary>
        /// The values of an OData service travel as text.
        /// </summary>
        public override int GetSqlType(Type type)
        {
            return DefaultSqlType;
        }

        public override Type GetNetType(int dbType)
        {
            return typeof(string);
        }

        public override Type GetNetType(string dbType)
        {
            return typeof(string);
        }
        #endregion

        #region Methods.static
        public static StiODataConnector Get(string connectionString = null)
        {
            return new StiODataConnector(connectionString);
        }
        #endregion

        #region Constructors
        public StiODataConnector(string connectionString = null) : base(connectionString)
        {
        }
        #endregion
    }
}
