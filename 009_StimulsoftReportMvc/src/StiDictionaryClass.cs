/*
 * Answers client requests, passed in as XML nodes, about data connections: it lists the columns of
 * a data source or tests a connection string. RetrieveColumns reads ConnectionType. For an XML
 * database it loads a data or schema file from under the application folder into a DataSet.
 * Otherwise it builds a report dictionary with one connection and one data source from a text
 * template (CreateDictionary), then synchronizes and lists that source's columns. Results are XML
 * strings with a Tables root, and the handled failures come back as strings starting
 * "ServerError:". Connection strings, queries and passwords arrive Base64-encoded in UTF-8.
 * Credentials go into the static StiDictionary.CacheUserNamesAndPasswords, keyed by connection
 * string.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Mvc
{
    internal class StiDictionaryClass
    {
        #region XmlDB connection method
        /// <summary>
        /// The full path of a data or schema file that the client names, kept inside the application's folder
        /// (a relative path is taken from there).
        /// </summary>
        private static string GetPathInAppFolder(string path)
        {
            // The base folder is normalized so that it ends with exactly one separator. Without
            // this, a base of C:\site would also prefix-match C:\siteX\a.xml.
            string folder = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Path.Combine returns a rooted second argument unchanged, so absolute paths are
            // checked too, and GetFullPath collapses ".." first. For example, with base C:\site\
            // the path "..\other\a.xml" becomes C:\other\a.xml and is rejected.
            string fullPath = Path.GetFullPath(Path.Combine(folder, path));
            // The comparison ignores case, so C:\SITE\data.xml passes for a base of C:\site\.
            if (!fullPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The data file must be located in the application directory.");
            }
            return fullPath;
        }

        /// <summary>
        /// When SchemaPath is given, only the schema is read, so tables and columns come from it
        /// and DataPath is never opened. Otherwise the structure is inferred from the data file.
        /// Any exception, including the out-of-folder check in GetPathInAppFolder, is returned as a
        /// ServerError string. If several DataPath or SchemaPath children appear, the last one of
        /// each wins.
        /// </summary>
        private static string RetrieveColumnsFromXmlDatabase(XmlNode dataNode)
        {
            string dataPath = string.Empty;
            string schemaPath = string.Empty;

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "DataPath":
                        {
                            dataPath = node.InnerText;
                            break;
                        }
                    case "SchemaPath":
                        {
                            schemaPath = node.InnerText;
                            break;
                        }
                }
            }

            try
            {
                DataSet ds = new DataSet();
                if (!string.IsNullOrEmpty(schemaPath))
                {
                    ds.ReadXmlSchema(GetPathInAppFolder(schemaPath));
                }
                else
                {
                    ds.ReadXml(GetPathInAppFolder(dataPath));
                }

                XmlDocument doc = new XmlDocument();

                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);

                XmlElement tables = doc.CreateElement("Tables");
                doc.AppendChild(tables);

                foreach (DataTable table in ds.Tables)
                {
                    // Table and column names can contain characters that are invalid in XML names,
                    // so they are encoded; for example, "Order Details" becomes
                    // "Order_x0020_Details".
                    XmlElement xmlTable = doc.CreateElement(XmlConvert.EncodeName(table.TableName));
                    tables.AppendChild(xmlTable);

                    foreach (DataColumn column in table.Columns)
                    {
                        XmlElement xmlColumn = doc.CreateElement(XmlConvert.EncodeName(column.ColumnName));
                        // The attribute holds the full .NET type name, for example
                        // "System.String".
                        xmlColumn.SetAttribute("type", column.DataType.ToString());
                        xmlTable.AppendChild(xmlColumn);
                    }
                }

                return doc.OuterXml;
            }
            catch (Exception e)
            {
                return "ServerError:" + e.Message.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Returns null unless both UserName and Password are non-empty. The user name is taken as
        /// plain text, and the password is decoded from Base64 as UTF-8; malformed Base64 throws
        /// FormatException.
        /// </summary>
        private static StiUserNameAndPassword CreateUserPasswordInfo(XmlNode dataNode)
        {
            string userName = string.Empty;
            string password = string.Empty;

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "UserName":
                        {
                            userName = node.InnerText;
                            break;
                        }
                    case "Password":
                        {
                            password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                            break;
                        }
                }
            }

            StiUserNameAndPassword upi = null;

            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                upi = new StiUserNameAndPassword(userName, password);
            }
            return upi;
        }

        /// <summary>
        /// Uses only the first data source of the dictionary. For an SQL source it finds the
        /// data-store entry whose name equals NameInSource, ignoring case, stores the credentials,
        /// synchronizes the columns and lists them under Tables/RetrieveColumns. Every return after
        /// Connect is preceded by Disconnect.
        /// </summary>
        private static string RetrieveColumnsFromDictionary(StiDictionary dictionary, XmlNode dataNode)
        {
            if (dictionary.DataSources.Count == 0)
            {
                return "ServerError:Data Source not found";
            }
            StiDataSource source = dictionary.DataSources[0];

            dictionary.Connect(false);

            if (source is StiSqlSource)
            {
                StiDataStoreSource dataStoreSource = source as StiDataStoreSource;
                // A blank NameInSource is rejected here because the data-store lookup below
                // matches on it.
                if (dataStoreSource == null || dataStoreSource.NameInSource == null || dataStoreSource.NameInSource.Trim().Length == 0)
                {
                    dictionary.Disconnect();
                    return "ServerError:Unknown Data Source";
                }

                // When no adapter is found, synchronization is skipped and the source's current
                // columns are listed unchanged.
                StiDataAdapterService service = StiDataAdapterService.GetDataAdapter(source);
                if (service != null)
                {
                    StiData data = null;
                    // When no entry name matches, data stays null and is passed to
                    // SynchronizeColumns as null.
                    foreach (StiData dataStoreItem in source.Dictionary.DataStore)
                    {
                        string dataStoreName = dataStoreItem.Name.ToLower(CultureInfo.InvariantCulture);
                        string nameInSource = dataStoreSource.NameInSource.ToLower(CultureInfo.InvariantCulture);
                        if (dataStoreName == nameInSource)
                        {
                            data = dataStoreItem;
                            break;
                        }
                    }

                    try
                    {
                        string connectionString = string.Empty;
                        foreach (XmlNode node in dataNode.ChildNodes)
                        {
                            if (node.Name == "ConnectionString")
                            {
                                connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                            }
                        }

                        StiUserNameAndPassword upi = CreateUserPasswordInfo(dataNode);
                        // The cache is static and shared by all requests, and it is created on
                        // first use. Writing the same connection string again replaces the earlier
                        // entry, and a null upi is stored when the user name or password is
                        // missing.
                        if (StiDictionary.CacheUserNamesAndPasswords == null)
                        {
                            StiDictionary.CacheUserNamesAndPasswords = new System.Collections.Hashtable();
                        }
                        StiDictionary.CacheUserNamesAndPasswords[connectionString] = upi;

                        // Exceptions from this call, from the Base64 decoding above and from
                        // CreateUserPasswordInfo all become a ServerError string after
                        // disconnecting.
                        source.Dictionary.SynchronizeColumns(data, source);
                    }
                    catch (Exception ex)
                    {
                        dictionary.Disconnect();
                        return "ServerError:" + ex.Message;
                    }
                }

                XmlDocument doc = new XmlDocument();

                XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(declaration);

                XmlElement tables = doc.CreateElement("Tables");
                doc.AppendChild(tables);

                // All SQL columns go under one RetrieveColumns element, whereas the XML-file path
                // creates one element per DataSet table.
                XmlElement retrieveColumns = doc.CreateElement("RetrieveColumns");
                tables.AppendChild(retrieveColumns);

                foreach (StiDataColumn column in source.Columns)
                {
                    XmlElement xmlColumn = doc.CreateElement(XmlConvert.EncodeName(column.Name));
                    xmlColumn.SetAttribute("type", column.Type.ToString());
                    retrieveColumns.AppendChild(xmlColumn);
                }

                dictionary.Disconnect();

                return doc.OuterXml;
            }
            else
            {
                dictionary.Disconnect();
                return "ServerError:Data Source is not SQL";
            }
        }

        /// <summary>
        /// Only an exact, case-sensitive "StiXmlDatabase" goes to the file reader. Any other value,
        /// including a missing ConnectionType, goes through CreateDictionary. If ConnectionType
        /// appears more than once, the last one wins.
        /// </summary>
        public static string RetrieveColumns(XmlNode dataNode)
        {
            string connectionType = string.Empty;

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                if (node.Name == "ConnectionType")
                {
                    connectionType = node.InnerText;
                }
            }

            if (connectionType == "StiXmlDatabase")
            {
                return RetrieveColumnsFromXmlDatabase(dataNode);
            }
            else
            {
                StiDictionary dictionary = CreateDictionary(dataNode);
                return RetrieveColumnsFromDictionary(dictionary, dataNode);
            }
        }

        /// <summary>
        /// Both serialized types are prefixed with Stimulsoft.Report.Dictionary. The connection
        /// type is ConnectionType itself, and the source type replaces "Database" with "Source", so
        /// "StiSqlDatabase" gives a source type of StiSqlSource. The source's NameInSource
        /// "Connection" matches the connection's Name, which links the two.
        /// </summary>
        private static StiDictionary CreateDictionary(XmlNode dataNode)
        {
            string connectionType = string.Empty;
            string connectionString = string.Empty;
            string query = string.Empty;

            foreach (XmlNode node in dataNode.ChildNodes)
            {
                if (node.Name == "ConnectionType")
                {
                    connectionType = node.InnerText;
                }
                if (node.Name == "ConnectionString")
                {
                    connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                }
                if (node.Name == "Query")
                {
                    query = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                }
            }

            string table = @"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>
<StiSerializer version=""1.0"" application=""StiDictionary"">
  <Databases isList=""true"" count=""1"">
    <Connection Ref=""1"" type=""Stimulsoft.Report.Dictionary.{0}"" isKey=""true"">
      <Alias>Connection</Alias>
      <Name>Connection</Name>
      <ConnectionString>{1}</ConnectionString>
    </Connection>
  </Databases>
  <DataSources isList=""true"" count=""1"">
    <DataSource Ref=""2"" type=""Stimulsoft.Report.Dictionary.{2}"" isKey=""true"">
      <NameInSource>Connection</NameInSource>
      <Name>DataSource</Name>
      <Alias>DataSource</Alias>
      <SqlCommand>{3}</SqlCommand>
      <Dictionary isRef=""0"" />
    </DataSource>
  </DataSources>
</StiSerializer>";
            // Each value is escaped with SecurityElement.Escape so that characters such as < or &
            // in a connection string or SQL text keep the template well-formed. The placeholders
            // {0}–{3} are, in order, the connection type, the connection string, the source type
            // and the query.
            string xmlDictionary = string.Format(table, System.Security.SecurityElement.Escape(connectionType), System.Security.SecurityElement.Escape(connectionString), System.Security.SecurityElement.Escape(connectionType.Replace("Database", "Source")), System.Security.SecurityElement.Escape(query));
            // The bytes are UTF-8 to match the encoding declared in the template header.
            System.IO.Stream stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlDictionary));

            StiDictionary dictionary = new StiDictionary();
            dictionary.Load(stream);

            return dictionary;
        }

        /// <summary>
        /// Builds the same one-source dictionary as RetrieveColumns and asks its adapter, when that
        /// adapter is an SQL adapter, to test the decoded connection string. Success is recognized
        /// only when the returned text equals the localized "ConnectionSuccessfull" string; any
        /// other text is returned after "ServerError:".
        /// </summary>
        public static string TestConnection(XmlNode dataNode)
        {
            StiDictionary dictionary = CreateDictionary(dataNode);
            StiDataSource source = dictionary.DataSources[0];

            StiSqlAdapterService service = StiDataAdapterService.GetDataAdapter(source) as StiSqlAdapterService;
            if (service == null)
            {
                return "ServerError:Data Adapter not found.";
            }

            string connectionString = string.Empty;
            foreach (XmlNode node in dataNode.ChildNodes)
            {
                if (node.Name == "ConnectionString")
                {
                    connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                }
            }

            string res = service.TestConnection(connectionString);
            if (res == StiLocalization.Get("DesignerFx", "ConnectionSuccessfull"))
            {
                return "Successfull";
            }
            else
            {
                return "ServerError:" + res;
            }
        }
    }   
}
