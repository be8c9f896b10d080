/*
 * Pairs ColumnNames with Values by position for the cached record whose Index matches.
 */
namespace Stimulsoft.Base.AppsDatabase.SignalR.Event;

public class StiRecordUpdatedArg(string tableKey, int index, string[] columnNames, object[] values)
{
   public string TableKey { get; } = tableKey;
   
   public int Index { get; } = index;
   
   public string[] ColumnNames { get; } = columnNames;
   
   public object[] Values { get; } = values;
}
