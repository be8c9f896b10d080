/*
 * Turns a connection identifier and a comma-separated key=value connection string into file-format
 * options. It hands those options to a file data connector to test the connection, read a schema
 * or build a data snapshot. The connector is looked up from the identifier on first use and cached
 * in a field, so every operation goes through the Connector property. GetDataOptions parses the
 * string again on each call, finds the content key for the format and loads the stored bytes
 * through GetContent. GetDataSnapshot first resolves the requested item to a file item, then asks
 * the connector for data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	public class StiFileConnectionHelper : StiDataSourceConnectionHelper
    {
        #region Fields
        /// <summary>
        /// Fixed at construction; it chooses both the connector and the branch GetDataOptions
        /// takes.
        /// </summary>
        private StiConnectionIdent connectionIdent;
        private StiFileDataConnector connector;
        #endregion

        #region Properties
        public override StiConnectionIdent ConnectionIdent
        {
            get
            {
                return this.connectionIdent;
            }
        }

        public override string Name
        {
            get
            {
                return Connector.Name;
            }
        }

        public StiFileDataConnector Connector
        {
            get
            {
                // The connector is resolved once and reused; a failed lookup leaves the field
                // null, so the next access tries again.
                if (connector == null)
                    connector = StiFileDataConnector.Get(ConnectionIdent);

                // An identifier with no matching connector throws here, so callers never receive a
                // null connector.
                if (connector == null)
                    throw StiNotRecognizedException.Get(ConnectionIdent);

                return connector;
            }
        }
        #endregion

        #region Methods
        public override StiTestConnectionResult TestConnection()
        {
            return Connector.TestConnection(GetDataOptions());
        }

        public override StiDataSchema RetrieveSchema(string root)
        {
            var schema = Connector.RetrieveSchema(GetDataOptions());
            // Relations are dropped before the schema is returned, so callers get tables only; the
            // list is cleared and the property is set to null.
            if (schema != null && schema.Relations != null)
            {
                schema.Relations.Clear();
                schema.Relations = null;
            }

            return schema;
        }

        /// <summary>
        /// Accepts a file item directly, a data source item whose file data source points at a file
        /// item, or a table item whose folder is either of those; query items are rejected. The
        /// file's type must match the connector's type. On success the snapshot is the whole data
        /// set, or the single named table when a table item was given.
        /// </summary>
        public override StiDataSnapshotResult GetDataSnapshot(StiItem item, string tableName = null, string query = null)
        {
            if (item == null)
                return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotSpecified("Item"));

            if (item is StiDataQueryItem)
                return StiDataSnapshotResult.MakeWrong("The query items is not supported for the file connections!");

            StiFileItem fileItem = null;

            var dataItem = item as StiDataSourceItem;
            if (dataItem != null)
            {
                var dataSource = dataItem.DataSource as StiFileDataSource;
                if (dataSource == null)
                    return StiDataSnapshotResult.MakeWrong(StiNotice.Create("This type of data source is not supported!"));

                // An empty data item key means the data source has no file behind it, so no lookup
                // is made.
                if (StiKeyHelper.IsEmptyKey(dataSource.DataItemKey))
                    return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotFound("File Item"));

                fileItem = StiItems.Table.Get(dataSource.DataItemKey) as StiFileItem;
            }

            var tableItem = item as StiDataTableItem;
            if (tableItem != null)
            {
                // A table item's FolderKey names its parent, which may be the file itself or a
                // data source that wraps it.
                StiItem refItem = StiItems.Table.Get(tableItem.FolderKey);

                if (refItem is StiFileItem)
                    fileItem = refItem as StiFileItem;

                if (refItem is StiDataSourceItem)
                {
                    dataItem = refItem as StiDataSourceItem;
                    var dataSource = dataItem.DataSource as StiFileDataSource;

                    if (dataSource == null)
                        return StiDataSnapshotResult.MakeWrong(StiNotice.Create("This type of data source is not supported!"));

                    if (StiKeyHelper.IsEmptyKey(dataSource.DataItemKey))
                        return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotFound("File Item"));

                    fileItem = StiItems.Table.Get(dataSource.DataItemKey) as StiFileItem;
                }
            }

            // A file item passed in directly overrides anything found above.
            if (item is StiFileItem)
                fileItem = item as StiFileItem;

            if (fileItem == null)
                return StiDataSnapshotResult.MakeWrong(StiNotice.ItemDoesNotSupport(item.Name));

            // Example: a JSON file item sent to a CSV connector fails here, before any data is
            // read.
            if (fileItem.FileType != Connector.FileType)
                return StiDataSnapshotResult.MakeWrong(StiNotice.SpecifiedItemIsNot($"FileItem.{Connector.FileType}"));

            try
            {
                // Data is read through the content key in the connection string, not from
                // fileItem; fileItem only serves the type check above.
                var dataSet = Connector.GetDataSet(GetDataOptions());
                if (dataSet != null)
                    dataSet.DataSetName = item.Name;

                if (tableItem != null)
                {
                    var tableName2 = tableItem.NameInSource;
                    // CSV and dBase data sets hold one table under a fixed name, so for those
                    // types the table item's own source name is replaced.
                    if (fileItem.FileType == StiFileType.Csv)
                        tableName2 = "CSV-Table";

                    if (fileItem.FileType == StiFileType.DBase)
                        tableName2 = "DBase-Table";

                    var dataTable = dataSet.Tables[tableName2];
                    if (dataTable == null)
                        return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotRecognized(tableName2));

                    return StiDataSnapshotResult.MakeFine(dataTable);
                }
                else
                {
                    return StiDataSnapshotResult.MakeFine(dataSet);
                }
            }
            catch (Exception e)
            {
                StiLog.Connections.WriteError(e);
                return StiDataSnapshotResult.MakeWrong(e);
            }
        }

        /// <summary>
        /// Builds the options for the current identifier. Key matching ignores case. Example for
        /// CSV: "Csv=abc, CodePage=1252, Separator=..." splits into three trimmed pairs. The
        /// content of item abc is loaded, the code page parses to 1252, and the separator is
        /// converted from hex. A missing or unparsable code page stays 0.
        /// </summary>
        public StiFileDataOptions GetDataOptions()
        {
            if (string.IsNullOrEmpty(ConnectionString))
                throw new StiServerException("File item parameters is not specified in the connection string.");

            // Each comma-separated part is split at '=' and both sides are trimmed; a key repeated
            // with the same spelling makes ToDictionary throw.
            var connStrDict = ConnectionString.Split(',').Select(x => x.Split('=')).ToDictionary(y => y[0].Trim(), y => y[1].Trim());

            if (ConnectionIdent == StiConnectionIdent.CsvConnection)
            {
                var key = connStrDict.FirstOrDefault(e => e.Key != null && e.Key.ToLowerInvariant() == "csv").Value;
                var codePage = GetValue(connStrDict, "CodePage");
                var separator = GetValue(connStrDict, "Separator");
                separator = StiHexHelper.ConvertHexToString(separator);
                
                var content = GetContent(key);

                int cp = 0;
                int.TryParse(codePage, out cp);

                return new StiCsvOptions(content, cp, separator);
            }

            if (ConnectionIdent == StiConnectionIdent.DBaseConnection)
            {
                var key = connStrDict.FirstOrDefault(e => e.Key != null && e.Key.ToLowerInvariant() == "dbase").Value;
                var codePage = GetValue(connStrDict, "CodePage");

                var content = GetContent(key);

                int cp = 0;
                int.TryParse(codePage, out cp);

                return new StiDBaseOptions(content, cp);
            }

            if (ConnectionIdent == StiConnectionIdent.ExcelConnection)
            {
                var key = connStrDict.FirstOrDefault(e => e.Key != null && e.Key.ToLowerInvariant() == "excel").Value;
                // The header flag is on only for the exact text True; any other value, or a
                // missing key, gives false.
                var firstRowToHeader = GetValue(connStrDict, "FirstRowIsHeader") == "True";
                
                var content = GetContent(key);

                return new StiExcelOptions(content, firstRowToHeader);
            }

            if (ConnectionIdent == StiConnectionIdent.JsonConnection)
            {
                var key = connStrDict.FirstOrDefault(e => e.Key != null && e.Key.ToLowerInvariant() == "json").Value;
                
                var content = GetContent(key);

                return new StiJsonOptions(content);
            }

            if (ConnectionIdent == StiConnectionIdent.XmlConnection)
            {
                // XML takes two contents, the schema first and the data second; an absent key
                // gives null content for that part.
                var key = connStrDict.FirstOrDefault(e => e.Key != null && e.Key.ToLowerInvariant() == "xsd").Value;
                var key2 = connStrDict.FirstOrDefault(e => e.Key != null && e.Key.ToLowerInvariant() == "xml").Value;
                
                var content1 = GetContent(key);
                var content2 = GetContent(key2);

                return new StiXmlOptions(content1, content2, true);
            }

            // Identifiers other than the five formats handled above end here.
            throw new StiNotSupportedException(GetType().ToString());
        }

        /// <summary>
        /// Case-insensitive lookup that returns null when no key matches.
        /// </summary>
        private string GetValue(Dictionary<string, string> dict, string ident)
        {
            ident = ident?.ToLowerInvariant();

            if (!dict.Any(e => e.Key != null && e.Key.ToLowerInvariant() == ident))
                return null;

            return dict.FirstOrDefault(e => e.Key != null && e.Key.ToLowerInvariant() == ident).Value;
        }

        /// <summary>
        /// An empty key gives null content without touching storage; otherwise the bytes come from
        /// the stored item version.
        /// </summary>
        protected byte[] GetContent(string itemKey)
        {
            if (StiKeyHelper.IsEmptyKey(itemKey))
                return null;

            return StiItemVersionExt.GetContent(itemKey);
        }
        #endregion

        #region Methods.Static
        public static StiFileConnectionHelper Get(StiConnectionIdent connectionIdent, string connectionString)
        {
            return new StiFileConnectionHelper(connectionIdent, connectionString);
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Protected, so instances are created through Get; the base class keeps the connection
        /// string, which is read back as ConnectionString.
        /// </summary>
        protected StiFileConnectionHelper(StiConnectionIdent connectionIdent, string connectionString)
            : base(connectionString)
        {
            this.connectionIdent = connectionIdent;
        }
        #endregion
    }
}
