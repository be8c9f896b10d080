/*
 * Fetches tabular data from the server as DataTable objects. Each public method delegates to
 * StiDataRequest.Run with the shared server connection. GetData overloads request a table through
 * a file item, a data source item or a data table item. RunQuery overloads execute a query, given
 * either as text against a data source or as a stored query item. Optional index and count pass
 * through unchanged, and null leaves them unset.
 */
using System.Data;


using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public class StiConnectionConnection
    {
        #region Properties    

        /// <summary>
        /// Server connection that every request is routed through; the constructor assigns it once.
        /// </summary>
        StiServerConnection connection;

        /// <summary>
        /// The constructor sets this to DataJson, and callers can change it afterwards.
        /// </summary>
        public StiDataFormatType DataFormatType { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// File items need an explicit table name; the query slot stays null because this is a
        /// GetData request.
        /// </summary>
        public DataTable GetData(StiFileItem item, string tableName, int? index = null, int? count = null)
        {
            return StiDataRequest.Run(this.connection, StiDataRequest.RequestType.GetData, item, tableName, null, index, count);
        }

        public DataTable GetData(StiDataSourceItem item, string tableName, int? index = null, int? count = null)
        {
            return StiDataRequest.Run(this.connection, StiDataRequest.RequestType.GetData, item, tableName, null, index, count);
        }

        /// <summary>
        /// The table item identifies the table itself, so null goes in the table-name slot.
        /// </summary>
        public DataTable GetData(StiDataTableItem item, int? index = null, int? count = null)
        {
            return StiDataRequest.Run(this.connection, StiDataRequest.RequestType.GetData, item, null, null, index, count);
        }

        /// <summary>
        /// The query text is passed as given; the table-name slot is null.
        /// </summary>
        public DataTable RunQuery(StiDataSourceItem item, string query, int? index = null, int? count = null)
        {
            return StiDataRequest.Run(this.connection, StiDataRequest.RequestType.RunQuery, item, null, query, index, count);
        }

        /// <summary>
        /// The query comes from the item, so both the table-name and query-text arguments are null.
        /// </summary>
        public DataTable RunQuery(StiDataQueryItem item, int? index = null, int? count = null)
        {
            return StiDataRequest.Run(this.connection, StiDataRequest.RequestType.RunQuery, item, null, null, index, count);
        }
        #endregion

        internal StiConnectionConnection(StiServerConnection connection)
        {
            this.connection = connection;
            this.DataFormatType = StiDataFormatType.DataJson;
        }
    }
}
