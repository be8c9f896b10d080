#region Using

using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;

using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes an OData service: the connection string is the root address of the service. Its data sources
    /// (StiODataSource) read entity sets or queries of the service as JSON.
    /// </summary>
    public class StiODataDatabase : PriviVel
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(ConnectionString), ConnectionString);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(ConnectionString));
            if (property != null)
                this.ConnectionString = property.DeserializeString();
        }
        #endregion

        #region Properties
        private string connectionString = string.Empty;
        /// <summary>
        /// Gets or sets the root address of the service.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value ?? string.Empty;
            }
        }

        [Browsable(false)]
        public override StiConnectionType ConnectionType => StiConnectionType.Rest;
        #endregion

        #region Methods
        /// <summary>
        /// Registers the database in the data store of the dictionary; its data sources read the service themselves.
        /// </summary>
        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            dictionary.DataStore.Remove(Name);
            dictionary.DataStore.Add(new StiData(Name, this) { IsReportData = true });
        }

        /// <summary>
        /// Returns the rows of the entity set or query (relative to the root address) as JSON: the items of
        /// "value" (OData 4) or of "d"/"d.results" (OData 2).
        /// </summary>
        public JArray GetItems(string query)
        {
            var address = ConnectionString.TrimEnd('/') + "/" + (query ?? string.Empty).TrimStart('/');

            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, address))
            {
                request.Headers.Accept.ParseAdd("application/json");

                var response = client.SendAsync(request).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();

                var token = JToken.Parse(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                var items = token["value"] ?? token["d"]?["results"] ?? token["d"] ?? token;

                return items as JArray ?? new JArray(items);
            }
        }

        /// <summary>
        /// Returns the entity sets of the service (from its service document) as empty tables.
        /// </summary>
        public override PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            var info = new PriviVelInformation();

            foreach (var item in GetItems(string.Empty).OfType<JObject>())
            {
                var name = item["name"]?.ToString() ?? item["url"]?.ToString();
                if (!string.IsNullOrEmpty(name))
                    info.Tables.Add(new System.Data.DataTable(name));
            }
            return info;
        }
        #endregion

        #region Constructors
        public StiODataDatabase() : this(string.Empty, string.Empty)
        {
        }

        public StiODataDatabase(string name, string connectionString) : this(name, name, connectionString, null)
        {
        }

        public StiODataDatabase(string name, string alias, string connectionString, string key) : base(name, alias, key)
        {
            this.ConnectionString = connectionString;
        }
        #endregion
    }
}
