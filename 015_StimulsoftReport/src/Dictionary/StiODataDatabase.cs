#region Using

using System;
using System.Collections.Specialized;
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
    /// Describes an OData service, as an SQL database whose connection string is the root address of the service and
    /// which keeps the version of the protocol. Its data sources (StiODataSource) read entity sets or queries of the
    /// service as JSON.
    /// </summary>
    public class StiODataDatabase : StiSqlDatabase
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyEnum(nameof(Version), Version, StiODataVersion.V4);

            if (Headers.Count > 0)
            {
                var headers = new JObject();
                foreach (string key in Headers.Keys)
                    headers.Add(key, Headers[key]);
                jObject.Add(nameof(Headers), headers);
            }
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(Version));
            if (property != null)
                this.Version = property.DeserializeEnum<StiODataVersion>();

            this.Headers = new NameValueCollection();
            if (jObject.Property(nameof(Headers))?.Value is JObject headers)
            {
                foreach (var header in headers.Properties())
                    this.Headers.Add(header.Name, (string)header.Value);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the version of the OData protocol of the service.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiODataVersion.V4)]
        public StiODataVersion Version { get; set; } = StiODataVersion.V4;

        /// <summary>
        /// Gets or sets the HTTP headers (name and value) that each request to the service sends.
        /// </summary>
        [Browsable(false)]
        public NameValueCollection Headers { get; set; } = new NameValueCollection();

        [Browsable(false)]
        public override StiConnectionType ConnectionType => StiConnectionType.Rest;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the connector of the service at the specified root address (the database's own when null).
        /// </summary>
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiODataConnector.Get(connectionString ?? ConnectionString);
        }

        public override StiSqlSource CreateDataSource(string nameInSource, string name)
        {
            return new StiODataSource(nameInSource, name);
        }

        /// <summary>
        /// Adds an OData data source for each selected entity set, which reads the entity set by its name, with the
        /// selected columns; a name taken in the dictionary gets a number.
        /// </summary>
        public override void ApplyDatabaseInformation(PriviVelInformation information, StiReport report, PriviVelInformation informationAll = null)
        {
            foreach (var table in information.Tables)
            {
                var name = table.TableName;
                for (var index = 1; report.Dictionary.DataSources.Contains(name); index++)
                    name = table.TableName + index;

                var source = CreateDataSource(Name, name);
                source.Alias = name;
                source.SqlCommand = table.TableName;
                foreach (System.Data.DataColumn column in table.Columns)
                    source.Columns.Add(new StiDataColumn(column.ColumnName, column.DataType));

                report.Dictionary.DataSources.Add(source);
            }
        }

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
                foreach (string key in Headers.Keys)
                    request.Headers.TryAddWithoutValidation(key, Headers[key]);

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

        public StiODataDatabase(string name, string alias, string connectionString, string key) : base(name, alias, connectionString, false, key)
        {
        }
        #endregion
    }
}
