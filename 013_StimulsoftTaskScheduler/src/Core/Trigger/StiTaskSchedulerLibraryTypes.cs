// The Windows Task Scheduler library (the TaskScheduler package, namespace Microsoft.Win32.TaskScheduler) under the
// names that the scheduler's copy of it gave its types; the package is referenced in place of that copy.
global using StiTrigger = Microsoft.Win32.TaskScheduler.Trigger;
global using StiTimeTrigger = Microsoft.Win32.TaskScheduler.TimeTrigger;
global using StiDailyTrigger = Microsoft.Win32.TaskScheduler.DailyTrigger;
global using StiWeeklyTrigger = Microsoft.Win32.TaskScheduler.WeeklyTrigger;
global using StiMonthlyTrigger = Microsoft.Win32.TaskScheduler.MonthlyTrigger;
global using StiMonthlyDOWTrigger = Microsoft.Win32.TaskScheduler.MonthlyDOWTrigger;
global using IStiTriggerDelay = Microsoft.Win32.TaskScheduler.ITriggerDelay;
global using StiRepetitionPattern = Microsoft.Win32.TaskScheduler.RepetitionPattern;
global using StiDaysOfTheWeek = Microsoft.Win32.TaskScheduler.DaysOfTheWeek;
global using StiMonthsOfTheYear = Microsoft.Win32.TaskScheduler.MonthsOfTheYear;
global using StiWhichWeek = Microsoft.Win32.TaskScheduler.WhichWeek;
global using StiTaskLogonType = Microsoft.Win32.TaskScheduler.TaskLogonType;

namespace Stimulsoft.TaskScheduler.Core.Trigger
{
}
