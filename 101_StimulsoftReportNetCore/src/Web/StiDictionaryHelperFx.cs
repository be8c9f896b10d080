using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Answers the dictionary requests of the Flash designer on ASP.NET Core: the request's data is the XML of a
    /// connection (ConnectionType, and ConnectionString and Query in Base64); the answer is its text.
    /// </summary>
    internal class StiDictionaryHelperFx
    {
        public static DorlaRelActionResult TestConnection(StiRequestParams requestParams)
        {
            var source = CreateSource(requestParams, out var connectionString);
            var service = StiDataAdapterService.GetDataAdapter(source) as StiSqlAdapterService;
            if (service == null) return DorlaRelActionResult.StringResult(requestParams, "ServerError:Data Adapter not found.");

            var result = service.TestConnection(connectionString);
            return DorlaRelActionResult.StringResult(requestParams,
                result == StiLocalization.Get("DesignerFx", "ConnectionSuccessfull") ? "Successfull" : "ServerError:" + result);
        }

        public static DorlaRelActionResult RetrieveColumns(StiRequestParams requestParams)
        {
            var source = CreateSource(requestParams, out var connectionString) as StiSqlSource;
            if (source == null) return DorlaRelActionResult.StringResult(requestParams, "ServerError:Data Source is not SQL");

            try
            {
                source.Dictionary.Connect(false);
                var nameInSource = source.NameInSource.ToLower(CultureInfo.InvariantCulture);
                foreach (StiData data in source.Dictionary.DataStore)
                {
                    if (data.Name.ToLower(CultureInfo.InvariantCulture) == nameInSource) source.Dictionary.SynchronizeColumns(data, source);
                }
            }
            catch (Exception e)
            {
                return DorlaRelActionResult.StringResult(requestParams, "ServerError:" + e.Message);
            }
            finally
            {
                source.Dictionary.Disconnect();
            }

            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            var tables = doc.CreateElement("Tables");
            doc.AppendChild(tables);
            var columns = doc.CreateElement("RetrieveColumns");
            tables.AppendChild(columns);

            foreach (StiDataColumn column in source.Columns)
            {
                var element = doc.CreateElement(XmlConvert.EncodeName(column.Name));
                element.SetAttribute("type", column.Type.ToString());
                columns.AppendChild(element);
            }

            return DorlaRelActionResult.StringResult(requestParams, doc.OuterXml);
        }

        /// <summary>
        /// A dictionary with the connection of the request and one data source over it (its query).
        /// </summary>
        private static StiDataSource CreateSource(StiRequestParams requestParams, out string connectionString)
        {
            var values = new Dictionary<string, string>();
            var doc = new XmlDocument();
            doc.LoadXml(requestParams.Data != null ? Encoding.UTF8.GetString(requestParams.Data) : "<Data/>");
            foreach (XmlNode node in doc.DocumentElement.ChildNodes) values[node.Name] = node.InnerText;

            values.TryGetValue("ConnectionType", out var connectionType);
            connectionString = Decode(values, "ConnectionString");

            var assembly = typeof(StiReport).Assembly;
            var databaseType = assembly.GetType("Stimulsoft.Report.Dictionary." + connectionType);
            var sourceType = assembly.GetType("Stimulsoft.Report.Dictionary." + connectionType?.Replace("Database", "Source"));
            if (databaseType == null || sourceType == null) return null;

            var database = Activator.CreateInstance(databaseType) as StiSqlDatabase;
            var source = Activator.CreateInstance(sourceType) as StiSqlSource;
            if (database == null || source == null) return null;

            database.Name = database.Alias = "Connection";
            database.ConnectionString = connectionString;
            source.NameInSource = "Connection";
            source.Name = source.Alias = "DataSource";
            source.SqlCommand = Decode(values, "Query");

            var dictionary = new StiDictionary();
            dictionary.Databases.Add(database);
            dictionary.DataSources.Add(source);
            return source;
        }

        private static string Decode(Dictionary<string, string> values, string name)
        {
            return values.TryGetValue(name, out var value) ? Encoding.UTF8.GetString(Convert.FromBase64String(value)) : string.Empty;
        }
    }
}
