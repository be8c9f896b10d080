/*
 * Carries the table key and the new column to the column-created handler.
 */
namespace Stimulsoft.Base.AppsDatabase.SignalR.Event;

public class StiColumnCreatedArg(string tableKey, StiAppsColumn column)
{
   public string TableKey { get; } = tableKey;
   public StiAppsColumn Column { get; } = column;
}
