/*
 * Serves designer requests that arrive as XML strings: reads connection settings from the
 * document's last child and either lists the columns a source would produce or tests a database
 * connection. ConnectionString, Query and Password are read as Base64 of UTF-8 text. An
 * "StiXmlDatabase" request reads a DataSet from a file in the application folder, while other
 * connection types go through a StiDictionary built by CreateDictionary from a serialized template
 * holding one connection and one data source. Column lists come back as XML of the form Tables,
 * then a table element, then column elements with a "type" attribute. Failures come back as text
 * starting with "ServerError:", and a successful test returns "Successfull".
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Web;
using Stimulsoft.Report.Dictionary;
using System.Data;
using System.Globalization;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.Caching;

namespace Stimulsoft.Report.Web
{
    internal class StiDictionaryClass
    {
        #region Retrieve columns

        /// <summary>
        /// The full path of a data or schema file that the client names, kept inside the application's folder
        /// (a relative path is taken from there).
        /// </summary>
        private static string GetPathInAppFolder(string path)
        {
            // The folder always ends with a separator so the prefix test cannot match a sibling
            // folder whose name only starts with the same text. Path.Combine returns an absolute
            // argument unchanged, so absolute paths go through the same test; for a base of
            // C:\Site\, "..\x.xml" resolves to C:\x.xml and is rejected.
            string folder = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(folder, path));
            if (!fullPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The data file must be located in the application directory.");
            return fullPath;
        }

        /// <summary>
        /// SchemaPath wins when both paths are given. Table and column names go through
        /// XmlConvert.EncodeName because they may contain characters not allowed in XML element
        /// names. Any exception, including the folder check, becomes a "ServerError:" string.
        /// </summary>
        private static string RetrieveColumnsFromXmlDatabase(XmlNode dataNode)
        {
            try
            {
                string dataPath = string.Empty;
                string schemaPath = string.Empty;
                foreach (XmlNode node in dataNode.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "DataPath":
                            dataPath = node.InnerText;
                            break;

                        case "SchemaPath":
                            schemaPath = node.InnerText;
                            break;
                    }
                }

                DataSet data = new DataSet();
                // With a schema only the table structure is loaded and no rows; without one the
                // data file itself is read and its tables are inferred from it.
                if (!string.IsNullOrEmpty(schemaPath)) data.ReadXmlSchema(GetPathInAppFolder(schemaPath));
                else data.ReadXml(GetPathInAppFolder(dataPath));

                XmlDocument xml = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = xml.CreateXmlDeclaration("1.0", "utf-8", null);
                xml.AppendChild(xmldecl);

                XmlElement xmlTables = xml.CreateElement("Tables");
                xml.AppendChild(xmlTables);

                foreach (DataTable table in data.Tables)
                {
                    XmlElement xmlTable = xml.CreateElement(XmlConvert.EncodeName(table.TableName));
                    xmlTables.AppendChild(xmlTable);

                    foreach (DataColumn column in table.Columns)
                    {
                        XmlElement xmlElement = xml.CreateElement(XmlConvert.EncodeName(column.ColumnName));
                        xmlElement.SetAttribute("type", column.DataType.ToString());
                        xmlTable.AppendChild(xmlElement);
                    }
                }

                return xml.OuterXml;
            }
            catch (Exception e)
            {
                return "ServerError:" + e.Message.ToString();
            }
        }

        /// <summary>
        /// Returns null unless both the user name and the decoded password are non-empty.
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
                        userName = node.InnerText;
                        break;

                    case "Password":
                        password = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;
                }
            }

            return (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password)) ? new StiUserNameAndPassword(userName, password) : null;
        }

        /// <summary>
        /// Works on the first data source only and calls Disconnect on every return path after
        /// Connect. Only an StiSqlSource with a non-blank NameInSource gets its columns filled;
        /// other sources give an error string.
        /// </summary>
        private static string RetrieveColumnsFromDictionary(StiDictionary dictionary, XmlNode dataNode)
        {
            if (dictionary.DataSources.Count == 0) return "ServerError:Data Source not found";

            StiDataSource dataSource = dictionary.DataSources[0];
            dictionary.Connect(false);

            if (dataSource is StiSqlSource)
            {
                StiDataStoreSource databaseSource = dataSource as StiDataStoreSource;
                if ((databaseSource == null) || (databaseSource.NameInSource == null) || (databaseSource.NameInSource.Trim().Length == 0))
                {
                    dictionary.Disconnect();
                    return "ServerError:Unknown Data Source";
                }

                StiDataAdapterService dataAdapterService = StiDataAdapterService.GetDataAdapter(dataSource);
                if (dataAdapterService != null)
                {
                    StiData dataSourceObject = null;

                    // The store entry is matched by invariant lower-case name; when none matches,
                    // dataSourceObject stays null and is passed on as is.
                    foreach (StiData tempObj in dataSource.Dictionary.DataStore)
                    {
                        if (tempObj.Name.ToLower(CultureInfo.InvariantCulture) == databaseSource.NameInSource.ToLower(CultureInfo.InvariantCulture))
                        {
                            dataSourceObject = tempObj;
                            break;
                        }
                    }

                    try
                    {
                        string connectionString = string.Empty;
                        foreach (XmlNode node in dataNode.ChildNodes)
                            if (node.Name == "ConnectionString") connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));

                        StiUserNameAndPassword userPassword = CreateUserPasswordInfo(dataNode);
                        // The static hashtable is shared across requests and is keyed by the
                        // decoded connection string; a request without full credentials stores
                        // null and replaces any earlier entry for the same string.
                        if (StiDictionary.CacheUserNamesAndPasswords == null) StiDictionary.CacheUserNamesAndPasswords = new Hashtable();
                        StiDictionary.CacheUserNamesAndPasswords[connectionString] = userPassword;

                        // SynchronizeColumns is what fills dataSource.Columns, which the loop
                        // below writes out.
                        dataSource.Dictionary.SynchronizeColumns(dataSourceObject, dataSource);
                    }
                    catch (Exception e)
                    {
                        dictionary.Disconnect();
                        return "ServerError:" + e.Message;
                    }
                }

                XmlDocument xml = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = xml.CreateXmlDeclaration("1.0", "utf-8", null);
                xml.AppendChild(xmldecl);

                XmlElement xmlTables = xml.CreateElement("Tables");
                xml.AppendChild(xmlTables);

                // Unlike the XML-file path, all columns go under one fixed "RetrieveColumns"
                // element rather than an element named after a table.
                XmlElement xmlRetColumns = xml.CreateElement("RetrieveColumns");
                xmlTables.AppendChild(xmlRetColumns);

                foreach (StiDataColumn column in dataSource.Columns)
                {
                    XmlElement xmlElement = xml.CreateElement(XmlConvert.EncodeName(column.Name));
                    xmlElement.SetAttribute("type", column.Type.ToString());
                    xmlRetColumns.AppendChild(xmlElement);
                }

                dictionary.Disconnect();

                return xml.OuterXml;
            }
            else
            {
                dictionary.Disconnect();
                return "ServerError:Data Source is not SQL";
            }
        }

        /// <summary>
        /// With XmlResolver set to null, external resources referenced by the input are not
        /// resolved while loading. The last child of the document is taken as the request element,
        /// which follows any XML declaration.
        /// </summary>
        public static string RetrieveColumns(string stringData)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;

            xmldoc.LoadXml(stringData);

            string connectionType = string.Empty;
            foreach (XmlNode node in xmldoc.LastChild.ChildNodes)
                if (node.Name == "ConnectionType")
                    connectionType = node.InnerText;

            if (connectionType == "StiXmlDatabase") return RetrieveColumnsFromXmlDatabase(xmldoc.LastChild);

            StiDictionary dictionary = CreateDictionary(xmldoc.LastChild);
            return RetrieveColumnsFromDictionary(dictionary, xmldoc.LastChild);
        }
        #endregion

        #region TestConnection

        /// <summary>
        /// Fills the template's placeholders: {0} is the connection type as a class name under
        /// Stimulsoft.Report.Dictionary, and {2} is the same name with "Database" replaced by
        /// "Source", so "StiSqlDatabase" gives "StiSqlSource". The data source's NameInSource
        /// points at the connection named "Connection". Missing nodes leave empty strings in the
        /// template.
        /// </summary>
        private static StiDictionary CreateDictionary(XmlNode dataNode)
        {
            string connectionType = string.Empty;
            string connectionString = string.Empty;
            string query = string.Empty;
            foreach (XmlNode node in dataNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case "ConnectionType":
                        connectionType = node.InnerText;
                        break;

                    case "ConnectionString":
                        connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;

                    case "Query":
                        query = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));
                        break;
                }
            }

            string xmlDictionary = @"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>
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

            // SecurityElement.Escape encodes XML special characters, so a value containing '<' or
            // '&' cannot change the template's structure. Braces in the values are harmless
            // because they are format arguments, not part of the format string.
            xmlDictionary = string.Format(xmlDictionary, System.Security.SecurityElement.Escape(connectionType), System.Security.SecurityElement.Escape(connectionString),
                System.Security.SecurityElement.Escape(connectionType.Replace("Database", "Source")), System.Security.SecurityElement.Escape(query));

            Stream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xmlDictionary));
            StiDictionary dictionary = new StiDictionary();
            dictionary.Load(stream);

            return dictionary;
        }

        /// <summary>
        /// DataSources[0] always exists here because the template declares one data source. A
        /// connection type whose adapter is not an SQL adapter gives an error string.
        /// </summary>
        public static string TestConnection(string stringData)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(stringData);

            StiDictionary dictionary = CreateDictionary(xmldoc.LastChild);
            StiDataSource dataSource = dictionary.DataSources[0];

            StiSqlAdapterService sqlAdapter = StiDataAdapterService.GetDataAdapter(dataSource) as StiSqlAdapterService;
            if (sqlAdapter == null) return "ServerError:Data Adapter not found.";

            string connectionString = string.Empty;
            foreach (XmlNode node in xmldoc.LastChild.ChildNodes)
                if (node.Name == "ConnectionString")
                    connectionString = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(node.InnerText));

            string strResult = sqlAdapter.TestConnection(connectionString);
            // Success is detected by comparing against the localized "ConnectionSuccessfull" text,
            // so any other adapter message is returned with the error prefix.
            return (strResult == StiLocalization.Get("DesignerFx", "ConnectionSuccessfull")) ? "Successfull" : "ServerError:" + strResult;
        }
        #endregion
    }
}
