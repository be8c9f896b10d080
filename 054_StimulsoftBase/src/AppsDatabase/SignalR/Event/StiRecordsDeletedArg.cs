/*
 * Lists deleted record indexes; the cache reloads around the current page instead.
 */
namespace Stimulsoft.Base.AppsDatabase.SignalR.Event;

public class StiRecordsDeletedArg(string tableKey, int[] indexes)
{
   public string TableKey { get; } = tableKey;
   public int[] Indexes { get; } = indexes;
}
