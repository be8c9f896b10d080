/*
 * A query editor that passes back the data name, database type, columns, parameters and
 * stored-procedure mode through out parameters, and returns the query text.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.DraleBex
{
    public interface IPriviVelQueryEditorDraleBex : IStiEditorDraleBex
    {
        void GetDataSourceDetails(out string dataName, out string databaseType, out List<string> columns, out List<string> parameters, out bool storedProcedureMode);
        string GetQuery();
    }
}
