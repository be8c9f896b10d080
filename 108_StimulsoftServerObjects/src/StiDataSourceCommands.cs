/*
 * Declares the commands on a data source item: GetData by ItemKey and TableName, RetrieveSchema by
 * DataSourceItemKey, and RunQuery with a QueryText against DataSourceItemKey. Only RetrieveSchema
 * overrides Permissions, asking Modify on data connections; the other two keep the rule of
 * StiDataRequestCommand.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiDataSourceCommands
    {
        public class GetData : StiDataRequestCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DataSourceGetData;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            /// <summary>
            /// TableName is a second input beside ItemKey; a new instance holds null in both.
            /// </summary>
            public string TableName { get; set; }

            #endregion
        }

        public class RetrieveSchema : StiDataCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DataSourceRetrieveSchema;

            public override StiCommandPermissions Permissions => new StiCommandPermissions { ItemDataConnections = StiPermissions.Modify };

            #endregion

            #region Properties

            public string DataSourceItemKey { get; set; }

            /// <summary>
            /// Unlike the DataQuery and DataTable versions, this RetrieveSchema returns a
            /// StiDataSchema, not a StiDataTableSchema.
            /// </summary>
            public StiDataSchema ResultSchema { get; set; }

            #endregion
        }

        public class RunQuery : StiDataRequestCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DataSourceRunQuery;

            #endregion

            #region Properties

            public string DataSourceItemKey { get; set; }

            public string QueryText { get; set; }

            #endregion
        }
    }
}
