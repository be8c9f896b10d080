/*
 * Reports a moved record's index and new position; the cache simply reloads its pages.
 */
namespace Stimulsoft.Base.AppsDatabase.SignalR.Event;

public class StiRecordMovedArg(string tableKey, int index, int newPosition)
{
   public string TableKey { get; set; } = tableKey;
   public int Index { get; set; } = index;
   public int NewPosition { get; set; } = newPosition;
}
