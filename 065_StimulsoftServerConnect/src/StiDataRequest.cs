/*
 * Fetches a data table from the server in pages of 5000 rows. Run loops and asks
 * RunDataRequestCommand for each page. That method picks a GetData, RunQuery or Run command based
 * on the request type and the item class, and the connection executes it. The version key from
 * each reply is sent with the next page request. Pages are merged into one DataTable, which is
 * trimmed to count rows if a count was given.
 */
using System;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiDataQueryCommands;
using static Stimulsoft.Server.Objects.StiDataSourceCommands;

namespace Stimulsoft.Server.Connect
{
    public class StiDataRequest
    {
        #region Enums
        public enum RequestType
        {
            GetData = 0,
            RunQuery = 1
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the first reply has no data or no rows. index is the first row
        /// requested (default 0), and count caps how many rows are kept.
        /// </summary>
        public static DataTable Run(
            StiServerConnection connection, 
            RequestType type, 
            StiItem item, 
            string tableName = null,
            string query = null,
            int? index = null, 
            int? count = null)
        {
            var ind = index ?? 0;
            // Paging stops once the next page would start past index + count. For example, with
            // index 0 and count 7000, pages at 0 and 5000 are fetched, then currentIndex 10000 >
            // 7000 ends the loop.
            var maxIndex = count != null ? ind + count.Value : (int?)null;
            var currentIndex = ind;
            // Null for the first request; after that it holds the version key from the previous
            // reply.
            var currentVersionKey = (string)null;
            DataTable result = null;

            while (true)
            {
                var command = RunDataRequestCommand(connection, type, item, tableName, query, currentIndex, currentVersionKey);
                if (command.ResultData == null) break;

                currentVersionKey = command.ResultVersionKey;
                // Each page is decoded with the same data format the request asked for, taken from
                // the connection's Connections settings.
                var block = DataTableExtensions.ReadFrom(connection.Connections.DataFormatType, command.ResultData);
                if (block == null || block.Rows.Count == 0) break;
                if (result == null)
                {
                    // The result table is created from the first non-empty page. It takes the
                    // caller's tableName unless that is blank, in which case it takes the page's
                    // own name.
                    result = new DataTable { TableName = string.IsNullOrWhiteSpace(tableName) ? block.TableName : tableName };
                }

                // Merge adds the page's rows, and by default also adds any columns the page has
                // that the result lacks.
                result.Merge(block);
                // A page shorter than the 5000-row page size means the server has no further rows.
                if (block.Rows.Count < 5000) break;
                // The server may also say explicitly that no next page exists. A null flag means
                // unknown, so paging continues.
                if (command.ResultNextExists != null && !command.ResultNextExists.Value) break;

                // Advances by the page size. Every helper below requests Count = 5000, so this
                // step and those counts must stay equal.
                currentIndex += 5000;
                if (maxIndex != null && currentIndex > maxIndex) break;
            }

            if (count != null && result != null)
            {
                // Removes rows from the end until exactly count remain. For example, index 0 and
                // count 7000 merge two full pages, 10000 rows, and 3000 are removed.
                while (result.Rows.Count > count)
                {
                    result.Rows.RemoveAt(result.Rows.Count - 1);
                }
            }
            
            return result;
        }

        /// <summary>
        /// Chooses the command from the request type and the runtime class of item. GetData on a
        /// data table item ignores tableName, and Run on a data query item ignores query. Any other
        /// pairing, such as RunQuery on a file item, throws StiNotSupportedException with the type
        /// name.
        /// </summary>
        private static StiDataRequestCommand RunDataRequestCommand(
            StiServerConnection connection, 
            RequestType type, 
            StiItem item,
            string tableName,
            string query,
            int rowIndex,
            string versionKey)
        {
            if (type == RequestType.GetData && item is StiFileItem)
                return RunGetDataRequestCommand(connection, item as StiFileItem, tableName, rowIndex, versionKey);

            if (type == RequestType.GetData && item is StiDataSourceItem)
                return RunGetDataRequestCommand(connection, item as StiDataSourceItem, tableName, rowIndex, versionKey);

            if (type == RequestType.GetData && item is StiDataTableItem)
                return RunGetDataRequestCommand(connection, item as StiDataTableItem, rowIndex, versionKey);

            if (type == RequestType.RunQuery && item is StiDataSourceItem)
                return RunRunQueryRequestCommand(connection, item as StiDataSourceItem, query, rowIndex, versionKey);
            
            if (type == RequestType.RunQuery && item is StiDataQueryItem)
                return RunRunQueryRequestCommand(connection, item as StiDataQueryItem, rowIndex, versionKey);

            throw new StiNotSupportedException(type.ToString());
        }

        /// <summary>
        /// File items and data source items both use the data source GetData command, keyed by the
        /// item key. tableName is passed through as given, possibly null.
        /// </summary>
        private static StiDataRequestCommand RunGetDataRequestCommand(
            StiServerConnection connection, 
            StiFileItem item,
            string tableName, int rowIndex,
            string versionKey)
        {
            var command = new GetData
            {
                DataFormatType = connection.Connections.DataFormatType,
                ItemKey = item.Key,
                TableName = tableName,
                Index = rowIndex,
                Count = 5000,
                VersionKey = versionKey,
            };

            return connection.RunCommand(command) as StiDataRequestCommand;
        }

        private static StiDataRequestCommand RunGetDataRequestCommand(
            StiServerConnection connection,
            StiDataSourceItem item, 
            string tableName, int rowIndex,
            string versionKey)
        {
            var command = new GetData
            {
                DataFormatType = connection.Connections.DataFormatType,
                ItemKey = item.Key,
                TableName = tableName,
                Index = rowIndex,
                Count = 5000,
                VersionKey = versionKey,
            };

            return connection.RunCommand(command) as StiDataRequestCommand;
        }

        private static StiDataRequestCommand RunGetDataRequestCommand(
            StiServerConnection connection,
            StiDataTableItem item, int rowIndex,
            string versionKey)
        {
            // Data table items use the data table command set, which has no table name field; the
            // key goes in DataTableItemKey.
            var command = new Objects.StiDataTableCommands.GetData
            {
                DataFormatType = connection.Connections.DataFormatType,
                DataTableItemKey = item.Key,
                Index = rowIndex,
                Count = 5000,
                VersionKey = versionKey,
            };

            return connection.RunCommand(command) as StiDataRequestCommand;
        }

        private static StiDataRequestCommand RunRunQueryRequestCommand(
            StiServerConnection connection, 
            StiDataSourceItem item, 
            string query,
            int rowIndex,
            string versionKey)
        {
            // Sends the caller's query text to run against the data source identified by the item
            // key.
            var command = new RunQuery
            {
                DataFormatType = connection.Connections.DataFormatType,
                DataSourceItemKey = item.Key,
                Index = rowIndex,
                Count = 5000,
                QueryText = query,
                VersionKey = versionKey,
            };

            return connection.RunCommand(command) as StiDataRequestCommand;
        }

        private static StiDataRequestCommand RunRunQueryRequestCommand(
            StiServerConnection connection, 
            StiDataQueryItem item, 
            int rowIndex,
            string versionKey)
        {
            // A data query item only needs its key sent, so no query text is set on this command.
            var command = new Run
            {
                DataFormatType = connection.Connections.DataFormatType,
                DataQueryItemKey = item.Key,
                Index = rowIndex,
                Count = 5000,
                VersionKey = versionKey,
            };

            return connection.RunCommand(command) as StiDataRequestCommand;
        }
        #endregion
    }
}
