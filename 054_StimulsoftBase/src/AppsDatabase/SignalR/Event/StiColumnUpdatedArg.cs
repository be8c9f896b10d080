/*
 * Carries a lookup column name and the replacement column definition for one table.
 */
namespace Stimulsoft.Base.AppsDatabase.SignalR.Event;

public class StiColumnUpdatedArg(string tableKey, string columnName, StiAppsColumn column)
{
   public string TableKey { get; } = tableKey;
   
   public string ColumnName { get; } = columnName;
   
   public StiAppsColumn Column { get; } = column;
}
