/*
 * Answers viewer requests that describe a data connection as child elements of an XML node.
 * RetrieveColumns returns an XML list of tables and columns: for "StiXmlDatabase" it reads a
 * schema or data file from the application folder into a DataSet, and for any other type it builds
 * a one-connection StiDictionary from the node, connects, refreshes an SQL source's columns from
 * the server and disconnects. TestConnection builds the same dictionary and asks its SQL adapter
 * to test the connection string. Most failures come back as strings starting with "ServerError:"
 * rather than as exceptions. StiActionResult writes such strings to the MVC response, packed
 * unless compression is turned off.
 */
using System;
using System.Xml;
using System.Web;
using System.Web.Mvc;
using System.IO;
using System.Text;
using System.Data;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// Static helpers that read request parameters from child elements by element name; when a name
    /// repeats, the later element overwrites the earlier one, and a missing element leaves an empty
    /// string.
    /// </summary>
    internal class StiDictionaryClass
    {
        /// <summary>
        /// The full path of a data or schema file that the client names, kept inside the application's folder
        /// (a relative path is taken from there).
        /// </summary>
        private static string GetPathInAppFolder(string path)
        {
            // The base directory is normalized and given exactly one trailing separator, so the
            // prefix test below cannot match a sibling folder whose name merely starts with the
            // same text; for example, "C:\App\" is not a prefix of "C:\App2\data.xml".
            string folder = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Path.Combine returns the second path unchanged when it is rooted, and GetFullPath
            // resolves ".." segments, so a value like "..\x.xml" resolves outside the folder and
            // fails the check below.
            string fullPath = Path.GetFullPath(Path.Combine(folder, path));
            if (!fullPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The data file must be located in the application directory.");
            return fullPath;
        }

        /// <summary>
        /// Builds an XML listing of every table and column found in an XML data file or schema, or
        /// returns "ServerError:" plus the exception message if reading or building fails.
        /// </summary>
        private static string RetrieveColumnsFromXmlDatabase(XmlNode dataNode)
        {
            var retrieveColumns = string.Empty;

            #region Get Columns
            string dataFile = string.Empty;
            string schemaFile = string.Empty;

            foreach (XmlNode param in dataNode.ChildNodes)
            {
                switch (param.Name)
                {
                    case "DataPath":
                        dataFile = param.InnerText;
                        break;

                    case "SchemaPath":
                        schemaFile = param.InnerText;
                        break;
                }

            }

            try
            {
                DataSet DataSet = new DataSet();

                // When both paths are given, only the schema is read; the data file is read only
                // when no schema path is present, and its structure is then inferred by
                // DataSet.ReadXml.
                if (!string.IsNullOrEmpty(schemaFile))
                    DataSet.ReadXmlSchema(GetPathInAppFolder(schemaFile));
                else
                    DataSet.ReadXml(GetPathInAppFolder(dataFile));

                XmlDocument xmlDocument = new XmlDocument();
                XmlDeclaration xmlDecl = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlDocument.AppendChild(xmlDecl);
                XmlElement xmlRoot = xmlDocument.CreateElement("Tables");
                xmlDocument.AppendChild(xmlRoot);

                foreach (DataTable dataTable in DataSet.Tables)
                {
                    // XmlConvert.EncodeName turns characters that are invalid in element names
                    // into escapes, so a column "Order Date" becomes the element
                    // "Order_x0020_Date".
                    XmlElement xmlTable = xmlDocument.CreateElement(XmlConvert.EncodeName(dataTable.TableName));
                    xmlRoot.AppendChild(xmlTable);

                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        XmlElement xmlColumn = xmlDocument.CreateElement(XmlConvert.EncodeName(dataColumn.ColumnName));
                        xmlColumn.SetAttribute("type", dataColumn.DataType.ToString());
                        xmlTable.AppendChild(xmlColumn);
                    }
                }
                
                // The result is a declaration followed by <Tables><TableName><ColumnName
                // type="System.String"/>...</TableName></Tables>, where type holds the column's
                // full CLR type name.
                retrieveColumns = xmlDocument.OuterXml;
            }
            catch (Exception e)
            {
                retrieveColumns = "ServerError:" + e.Message.ToString();
            }
            #endregion

            return retrieveColumns;
        }

        /// <summary>
        /// Returns null unless both the user name and the password are non-empty. The password
        /// arrives as Base64-encoded UTF-8 text, and invalid Base64 throws FormatException from
        /// here.
        /// </summary>
        private static StiUserNameAndPassword CreateUserPasswordInfo(XmlNode dataNode)
        {
            string userName = string.Empty;
            string password = string.Empty;

            foreach (XmlNode param in dataNode.ChildNodes)
            {
                switch (param.Name)
                {
                    case "UserName":
                        userName = param.InnerText;
                        break;

                    case "Password":
                        password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(param.InnerText));
                        break;
                }
            }

            StiUserNameAndPassword infg = null;
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                infg = new StiUserNameAndPassword(userName, password);
            }

            return infg;
        }

        /// <summary>
        /// Works only on the first data source, which CreateDictionary makes as the only one. It
        /// connects the dictionary, refreshes the columns of an SQL source, and lists them as XML.
        /// Each return after Connect calls Disconnect first.
        /// </summary>
        private static string RetrieveColumnsFromDictionary(StiDictionary dictionary, XmlNode dataNode)
        {
            if (dictionary.DataSources.Count == 0) return "ServerError:Data Source not found";
            
            StiDataSource dataSource = dictionary.DataSources[0];            
            dictionary.Connect(false);

            // Only SQL sources are handled; any other kind falls through to the "Data Source is
            // not SQL" error at the end.
            if (dataSource is StiSqlSource)
            {
                // NameInSource ties the source to its connection by name; CreateDictionary sets it
                // to "Connection".
                StiDataStoreSource dataSourceOld = dataSource as StiDataStoreSource;                

                if (dataSourceOld == null || dataSourceOld.NameInSource == null || dataSourceOld.NameInSource.Trim().Length == 0)
                {
                    dictionary.Disconnect();
                    return "ServerError:Unknown Data Source";
                }
               
                // Column synchronization runs only when an adapter exists for this source; without
                // one, the XML below lists whatever columns the source already holds.
                if (null != StiDataAdapterService.GetDataAdapter(dataSource))
                {
                    StiData dataStore = null;
                    // Store names are compared case-insensitively with the invariant culture; when
                    // none matches, dataStore stays null and is passed on as null.
                    foreach (StiData store in dataSource.Dictionary.DataStore)
                    {
                        if (store.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture) == dataSourceOld.NameInSource.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                        {
                            dataStore = store;
                            break;
                        }
                    }

                    try
                    {
                        string connection = string.Empty;
                        foreach (XmlNode param in dataNode.ChildNodes)
                        {
                            // Decoded the same way as in CreateDictionary, so this cache key is
                            // the same text the dictionary's connection was built from.
                            if (param.Name == "ConnectionString")
                                connection = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(param.InnerText));
                        }
                        
                        StiUserNameAndPassword userNameAndPassword = CreateUserPasswordInfo(dataNode);

                        // The cache is a static Hashtable shared by all requests and created on
                        // first use. Each call overwrites the entry for this connection string,
                        // storing null when the credentials are incomplete.
                        if (StiDictionary.CacheUserNamesAndPasswords == null) StiDictionary.CacheUserNamesAndPasswords = new System.Collections.Hashtable();
                        StiDictionary.CacheUserNamesAndPasswords[connection] = userNameAndPassword;
                                                                        
                        dataSource.Dictionary.SynchronizeColumns(dataStore, dataSource);
                    }
                    catch (Exception ex)
                    {
                        dictionary.Disconnect();
                        return "ServerError:" + ex.Message;                        
                    }
                }

                // All columns go under one element named "RetrieveColumns", whatever the source is
                // called, e.g. <Tables><RetrieveColumns><Id
                // type="System.Int32"/></RetrieveColumns></Tables>.
                XmlDocument xmlDocument = new XmlDocument();
                XmlDeclaration xmlDecl = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlDocument.AppendChild(xmlDecl);
                XmlElement xmlRoot = xmlDocument.CreateElement("Tables");
                xmlDocument.AppendChild(xmlRoot);
                XmlElement xmlTable = xmlDocument.CreateElement("RetrieveColumns");
                xmlRoot.AppendChild(xmlTable);

                foreach (StiDataColumn dataColumn in dataSource.Columns)
                {
                    XmlElement xmlColumn = xmlDocument.CreateElement(XmlConvert.EncodeName(dataColumn.Name));
                    xmlColumn.SetAttribute("type", dataColumn.Type.ToString());
                    xmlTable.AppendChild(xmlColumn);
                }

                dictionary.Disconnect();
                return xmlDocument.OuterXml;
            }

            dictionary.Disconnect();
            return "ServerError:Data Source is not SQL";
        }
                
        /// <summary>
        /// "StiXmlDatabase" reads local files; every other ConnectionType, including an empty or
        /// missing one, goes through a dictionary built by CreateDictionary.
        /// </summary>
        public static string RetrieveColumns(XmlNode dataNode)
        {
            string connectionType = string.Empty;
            foreach (XmlNode param in dataNode.ChildNodes)
            {
                if (param.Name == "ConnectionType") connectionType = param.InnerText;
            }

            if (connectionType == "StiXmlDatabase")
            {
                return RetrieveColumnsFromXmlDatabase(dataNode);
            }
            else
            {
                return RetrieveColumnsFromDictionary(CreateDictionary(dataNode), dataNode);
            }
        }
        
        /// <summary>
        /// Fills a serialized dictionary template with one connection named "Connection" and one
        /// data source named "DataSource" that points at it, then loads the template.
        /// ConnectionString and Query arrive as Base64-encoded UTF-8.
        /// </summary>
        private static StiDictionary CreateDictionary(XmlNode dataNode)
        {
            string connectionType = string.Empty;
            string connectionString = string.Empty;
            string query = string.Empty;

            foreach (XmlNode param in dataNode.ChildNodes)
            {
                switch (param.Name)
                {
                    case "ConnectionType":
                        connectionType = param.InnerText;
                        break;

                    case "ConnectionString":
                        connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(param.InnerText));
                        break;

                    case "Query":
                        query = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(param.InnerText));
                        break;
                }
            }

            // Every value is XML-escaped so characters such as < and & cannot break the template;
            // for example, "a < b" is written as "a &lt; b" and restored on load. The source type
            // comes from the connection type with "Database" replaced by "Source", so
            // "StiSqlDatabase" gives "StiSqlSource".
            var dictionaryText = string.Format(@"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>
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
</StiSerializer>", System.Security.SecurityElement.Escape(connectionType), System.Security.SecurityElement.Escape(connectionString),
                System.Security.SecurityElement.Escape(connectionType.Replace("Database", "Source")), System.Security.SecurityElement.Escape(query));

            Stream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(dictionaryText));

            StiDictionary dictionary = new StiDictionary();
            dictionary.Load(stream);
            return dictionary;
        }

        /// <summary>
        /// Returns "Successfull", or "ServerError:" plus the adapter's message; the generated
        /// source must have an SQL adapter.
        /// </summary>
        public static string TestConnection(XmlNode dataNode)
        {
            var dictionary = CreateDictionary(dataNode);
            
            // Index 0 exists once the load succeeds, because the template defines exactly one data
            // source.
            StiDataSource dataSource = dictionary.DataSources[0];
            StiSqlAdapterService dataAdapter = StiDataAdapterService.GetDataAdapter(dataSource) as StiSqlAdapterService;
            if (dataAdapter == null) return "ServerError:Data Adapter not found.";

            string connectionString = string.Empty;
            foreach (XmlNode param in dataNode.ChildNodes)
            {
                if (param.Name == "ConnectionString")
                    connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(param.InnerText));
            }

            string errorMsg = dataAdapter.TestConnection(connectionString);

            // The adapter reports success as localized text, so success is recognized by comparing
            // against that same localized string; any other text is returned as an error.
            if (errorMsg == StiLocalization.Get("DesignerFx", "ConnectionSuccessfull"))
                return "Successfull";
            else
                return "ServerError:" + errorMsg;
        }
    }

    /// <summary>
    /// MVC result that writes StringData straight to the response output. The data is packed by
    /// StiGZipHelper.Pack unless DataCompression is false, and compression is on by default.
    /// </summary>
    public class StiActionResult : ActionResult
    {
        #region Properties
        private string stringData;
        public string StringData
        {
            get {
                return this.stringData;
            }
            set {
                this.stringData = value;
            }
        }

        private bool dataCompression = true;
        public bool DataCompression
        {
            get
            {
                return this.dataCompression;
            }
            set
            {
                this.dataCompression = value;
            }
        }
        #endregion

        public StiActionResult()
        {
        }
        public StiActionResult(string stringData)
            : this(stringData, true)
        {
        }
        public StiActionResult(string stringData, bool dataCompression)
        {
            this.stringData = stringData;
            this.dataCompression = dataCompression;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            context.HttpContext.Response.AddHeader("pragma", "no-cache");

            // A null StringData leaves the body empty; an empty string is still written, and is
            // packed first when compression is on.
            if(this.stringData != null)
            {
                TextWriter writer = context.HttpContext.Response.Output;
                string tmpData = this.stringData;
                
                if (this.dataCompression)
                    tmpData = StiGZipHelper.Pack(this.stringData);
                
                writer.Write(tmpData);
            }
        }
    }

    internal class StiEmptyObject
    {
        #region StiObject.Methods
        public StiEmptyObject()
        {
        }
        #endregion
    }
}
