/*
 * Declares the commands on a stored data table addressed by DataTableItemKey. GetData does not
 * override Permissions and so keeps whatever StiDataRequestCommand sets, while RetrieveSchema
 * builds a new permission object asking Modify on data connections and carries a
 * StiDataTableSchema result.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiDataTableCommands
    {
        public class GetData : StiDataRequestCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DataTableGetData;

            #endregion

            #region Properties

            public string DataTableItemKey { get; set; }

            #endregion
        }

        public class RetrieveSchema : StiDataCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DataTableRetrieveSchema;

            public override StiCommandPermissions Permissions => new StiCommandPermissions { ItemDataConnections = StiPermissions.Modify };

            #endregion

            #region Properties

            public string DataTableItemKey { get; set; }

            public StiDataTableSchema ResultSchema { get; set; }

            #endregion
        }
    }
}
