/*
 * Declares two commands on a stored data query addressed by DataQueryItemKey. RetrieveSchema asks
 * Modify on data connections and returns a StiDataTableSchema, while Run sets no Permissions of
 * its own and so keeps the one from StiDataRequestCommand.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiDataQueryCommands
    {
        public class RetrieveSchema : StiDataCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DataQueryRetrieveSchema;

            public override StiCommandPermissions Permissions => new StiCommandPermissions { ItemDataConnections = StiPermissions.Modify };

            #endregion

            #region Properties

            public string DataQueryItemKey { get; set; }

            public StiDataTableSchema ResultSchema { get; set; }

            #endregion
        }

        public class Run : StiDataRequestCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DataQueryRun;

            #endregion

            #region Properties

            public string DataQueryItemKey { get; set; }

            #endregion
        }
    }
}
