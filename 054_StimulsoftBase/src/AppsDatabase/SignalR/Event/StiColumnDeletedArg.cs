/*
 * Names the table and the column that the cache then removes locally.
 */
namespace Stimulsoft.Base.AppsDatabase.SignalR.Event;

public class StiColumnDeletedArg(string tableKey, string columnName)
{
   public string TableKey { get; } = tableKey;
   public string ColumnName { get; } = columnName;
}
