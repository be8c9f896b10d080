/*
 * Reports a new record; the cache reloads its pages rather than reading Row.
 */
namespace Stimulsoft.Base.AppsDatabase.SignalR.Event;

public class StiRecordCreatedArg(string tableKey, StiAppsRecord row)
{
   public string TableKey { get; } = tableKey;
   public StiAppsRecord Row { get; } = row;
}
