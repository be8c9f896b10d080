using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Extension methods for the scheduler item.
    /// </summary>
    public static class StiSchedulerItemExtension
    {
        #region Add Actions

        /// <summary>
        /// Adds the Run Report action to the scheduler item actions.
        /// Actions are completed sequentially.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="reportTemplateItem">Report template item to run.</param>
        /// <param name="folderItem">Folder item where the result will be stored.</param>
        /// <param name="fileItemName">Name of saved file.</param>
        /// <param name="resultType">Save result file as a specific format. Valid only for Folder destination items.</param>
        /// <param name="overrideIfExists">Shows that the report will be overwritten if exists. Valid only for Folder destination items.</param>
        /// <param name="parameters">Parameters to send to the report template as a list of name-type-value values.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem AddRunReportAction(this StiSchedulerItem schedulerItem, StiReportTemplateItem reportTemplateItem, StiFolderItem folderItem, string fileItemName = null, StiFileType resultType = StiFileType.Mdc, bool overrideIfExists = true, List<StiReportParameter> parameters = null)
        {
            // Both the template and the destination must already be stored on the server, because
            // the action keeps only their keys. A null item passes this check and then fails on
            // reading its Key.
            reportTemplateItem.CheckIsStored();
            folderItem.CheckIsStored();

            // The action is appended, never replaced, so calling this twice queues two runs. The
            // list order is the order in which they execute.
            schedulerItem.Scheduler.Actions.Add(new StiRunReportAction
            {
                DestinationItemKey = folderItem.Key,
                FileItemName = fileItemName,
                ResultType = resultType,
                OverwriteIfExists = overrideIfExists,
                ReportTemplateItemKey = reportTemplateItem.Key,
                Parameters = parameters
            });

            return schedulerItem;
        }

        /// <summary>
        /// Adds the Run Report action to the scheduler item actions.
        /// Actions are completed sequentially.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="reportTemplateItem">Report template item to run.</param>
        /// <param name="fileStorageItem">File storage item where the result will be stored.</param>
        /// <param name="fileItemName">Name of saved file.</param>
        /// <param name="resultType">Save result file as a specific format. Valid only for Folder destination items.</param>
        /// <param name="overrideIfExists">Shows that the report will be overwritten if exists. Valid only for Folder destination items.</param>
        /// <param name="parameters">Parameters to send to the report template as a list of name-type-value values.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem AddRunReportAction(this StiSchedulerItem schedulerItem, StiReportTemplateItem reportTemplateItem, StiFileStorageItem fileStorageItem, string fileItemName = null, StiFileType resultType = StiFileType.Mdc, bool overrideIfExists = true, List<StiReportParameter> parameters = null)
        {
            // Same rule as the folder overload: only the keys are kept, so both items must be
            // saved first.
            reportTemplateItem.CheckIsStored();
            fileStorageItem.CheckIsStored();

            // The fields match the folder overload; only the destination key differs.
            schedulerItem.Scheduler.Actions.Add(new StiRunReportAction
            {
                DestinationItemKey = fileStorageItem.Key,
                FileItemName = fileItemName,
                ResultType = resultType,
                OverwriteIfExists = overrideIfExists,
                ReportTemplateItemKey = reportTemplateItem.Key,
                Parameters = parameters
            });

            return schedulerItem;
        }

        /// <summary>
        /// Adds the Run Report action to the scheduler item actions.
        /// Actions are completed sequentially.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="reportTemplateItem">Report template item to run.</param>
        /// <param name="reportSnapshotItem">Report snapshot item where the result will be stored.</param>
        /// <param name="parameters">Parameters to send to the report template as a list of name-type-value values.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem AddRunReportAction(this StiSchedulerItem schedulerItem, StiReportTemplateItem reportTemplateItem, StiReportSnapshotItem reportSnapshotItem, List<StiReportParameter> parameters = null)
        {
            // Snapshot destinations take no file name, result type or overwrite flag, so those
            // stay at the action's defaults.
            reportTemplateItem.CheckIsStored();
            reportSnapshotItem.CheckIsStored();

            schedulerItem.Scheduler.Actions.Add(new StiRunReportAction
            {
                DestinationItemKey = reportSnapshotItem.Key,
                ReportTemplateItemKey = reportTemplateItem.Key,
                Parameters = parameters
            });

            return schedulerItem;
        }

        /// <summary>
        /// Adds the Run Report action to the scheduler item actions.
        /// Actions are completed sequentially.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="reportTemplateItem">Report template item to run.</param>
        /// <param name="fileItem">File item where the result will be stored.</param>
        /// <param name="parameters">Parameters to send to the report template as a list of name-type-value values.</param>
        /// <param name="exportSet">Set of parameters that will be used when saving the result to the storage file item</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem AddRunReportAction(this StiSchedulerItem schedulerItem, StiReportTemplateItem reportTemplateItem, StiFileItem fileItem, List<StiReportParameter> parameters = null, StiExportSet exportSet = null)
        {
            // The result type is not a parameter here; it is taken from the file item's own
            // FileType, so the output format follows the target file.
            reportTemplateItem.CheckIsStored();
            fileItem.CheckIsStored();

            // ResultType is copied now, so a later change to fileItem.FileType is not picked up by
            // this queued action.
            schedulerItem.Scheduler.Actions.Add(new StiRunReportAction
            {
                DestinationItemKey = fileItem.Key,
                ExportSet = exportSet,
                ReportTemplateItemKey = reportTemplateItem.Key,
                ResultType = fileItem.FileType,
                Parameters = parameters
            });

            return schedulerItem;
        }

        /// <summary>
        /// Adds the Run Report action to the scheduler item actions.
        /// Actions are completed sequentially.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="reportTemplateItem">Report template item to run.</param>
        /// <param name="contactListItem">Contact List item to send the result.</param>
        /// <param name="resultType">Result file type to send to the contact list.</param>
        /// <param name="delivery">Sets the method sending an attachment by email (as a link or attached as a file to the message).</param>
        /// <param name="parameters">Parameters to send to the report template as a list of name-type-value values.</param>
        /// <param name="exportSet">Set of parameters that will be used when saving the result to the storage file item.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem AddRunReportAction(this StiSchedulerItem schedulerItem, StiReportTemplateItem reportTemplateItem, StiContactListItem contactListItem, StiFileType resultType, StiMessageAttachmentDelivery delivery = StiMessageAttachmentDelivery.Attachment, List<StiReportParameter> parameters = null, StiExportSet exportSet = null)
        {
            // The contact list must be stored, since the action keeps only its key. Here
            // resultType has no default and must be given by the caller.
            reportTemplateItem.CheckIsStored();
            contactListItem.CheckIsStored();

            schedulerItem.Scheduler.Actions.Add(new StiRunReportAction
            {
                AttachmentDelivery = delivery,
                ResultType = resultType,
                DestinationItemKey = contactListItem.Key,
                ExportSet = exportSet,
                ReportTemplateItemKey = reportTemplateItem.Key,
                Parameters = parameters
            });

            return schedulerItem;
        }

        /// <summary>
        /// Adds the Delete action to the scheduler item actions.
        /// Actions are completed sequentially.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="items">List of items in the server that will be deleted.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem AddDeleteAction(this StiSchedulerItem schedulerItem, List<StiItem> items)
        {
            // A null list is allowed and yields a delete action with no keys. Null entries are
            // skipped here and again when the keys are collected.
            if (items != null)
            {
                items.Where(i => i != null).ToList().ForEach(item =>
                {
                    // Every non-null item must be stored, so an unsaved item throws before
                    // anything is added. In that case the action list is left unchanged.
                    item.CheckIsStored();
                });
            }

            // The action is added even when the list is empty or null, giving a delete step with
            // zero keys.
            schedulerItem.Scheduler.Actions.Add(new StiDeleteAction
            {
                ItemKeys = items != null ? items.Where(i => i != null).Select(i => i.Key).ToList() : new List<string>()
            });

            return schedulerItem;
        }
        #endregion

        #region Running

        /// <summary>
        /// Runs the server scheduler item. You need to use a connection with read and execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="taskKey">The unique key for client task.</param>
        /// <param name="progress">Delegate to indicate progress.</param>
        public static async Task RunAsync(this StiSchedulerItem schedulerItem, string taskKey = null, StiProgressDelegate progress = null)
        {
            // This runs the blocking Run on a thread-pool thread, so the thread is held for the
            // whole server wait.
            await Task.Run(() => Run(schedulerItem, taskKey, progress));
        }

        /// <summary>
        /// Runs the server scheduler item. You need to use a connection with read and execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="taskKey">The unique key for client task.</param>
        /// <param name="progress">Delegate to indicate progress.</param>
        public static void Run(this StiSchedulerItem schedulerItem, string taskKey = null, StiProgressDelegate progress = null)
        {
            // The scheduler must be stored, because the server is asked to run it by key, so local
            // unsaved edits are not sent.
            schedulerItem.CheckIsStored();

            // Notifications and signals are switched off for this client-started run. TaskKey may
            // be null.
            var c = new StiSchedulerCommands.Run { AllowNotifications = false, AllowSignals = false, SchedulerItemKey = schedulerItem.Key, TaskKey = taskKey };
            c = schedulerItem.Connection().RunCommand(c) as StiSchedulerCommands.Run;

            // The method waits for completion only when the server accepted the command. A null or
            // failed result returns silently without throwing.
            if (c != null && c.ResultSuccess)
            {
                // This blocks until the server task ends and reports progress through the delegate
                // while it waits.
                schedulerItem.Connection().WaitTaskCommand(c, progress);
            }
        }
        #endregion

        #region Save Asynchronous

        /// <summary>
        /// Saves the scheduler item to server asynchronously. You need to use a connection with write permission.
        /// </summary>
        /// <param name="item">The item to save.</param>
        /// <returns>Task with scheduler item.</returns>
        public static async Task<StiSchedulerItem> SaveAsync(this StiSchedulerItem item)
        {
            // The item is saved on a thread-pool thread. The same instance is returned, now marked
            // as stored.
            var result = await Task.Run(() => Save(item));
            return result;
        }

        /// <summary>
        /// Saves the scheduler item to server. You need to use a connection with write permission.
        /// </summary>
        /// <param name="item">The item to save.</param>
        /// <returns>Scheduler item.</returns>
        public static StiSchedulerItem Save(this StiSchedulerItem item)
        {
            // SaveEmptyResources is true only on the first save, that is, when IsStored is null or
            // false. Later saves do not send empty resources.
            var c = new StiItemCommands.Save
            {
                SaveEmptyResources = !item.IsStored.GetValueOrDefault(false),
                Items = item.ToItems()
            };
            item.Connection().RunCommand(c);

            // IsStored is set after RunCommand returns. If RunCommand throws, the flag keeps its
            // old value.
            item.IsStored = true;
            return item;
        }
        #endregion

        #region Time Range Scheduler

        /// <summary>
        /// Sets the Once frequency for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetOnceFrequency(this StiSchedulerItem schedulerItem)
        {
            // An existing Once scheduler is kept as it is; any other type is replaced. Replacing
            // it drops that scheduler's settings, including its Actions list.
            if (!(schedulerItem.Scheduler is StiOnceScheduler))
            {
                schedulerItem.Scheduler = new StiOnceScheduler();
            }
            return schedulerItem;
        }

        /// <summary>
        /// Sets the Hourly frequency for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="runAtMinute">Scheduler launch minutes in hourly frequency.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetHourlyFrequency(this StiSchedulerItem schedulerItem, int runAtMinute)
        {
            // If the type is changed, the new scheduler starts empty. Actions added before this
            // call are lost, so set the frequency before adding actions.
            if (!(schedulerItem.Scheduler is StiHourlyScheduler))
            {
                // This is the first point where the old scheduler and its actions are discarded.
                schedulerItem.Scheduler = new StiHourlyScheduler();
            }

            ((StiHourlyScheduler)schedulerItem.Scheduler).RunAtMinute = runAtMinute;
            return schedulerItem;
        }

        /// <summary>
        /// Sets the Daily frequency for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="runAtHour">Scheduler launch hours in daily frequency.</param>
        /// <param name="runAtMinute">Scheduler launch minutes in daily frequency.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetDailyFrequency(this StiSchedulerItem schedulerItem, int runAtHour, int runAtMinute = 0)
        {
            // The type is changed only when needed, so repeated daily calls keep the actions and
            // other settings. runAtMinute defaults to 0.
            if (!(schedulerItem.Scheduler is StiDailyScheduler))
            {
                schedulerItem.Scheduler = new StiDailyScheduler();
            }

            ((StiDailyScheduler)schedulerItem.Scheduler).RunAtHour = runAtHour;
            ((StiDailyScheduler)schedulerItem.Scheduler).RunAtMinute = runAtMinute;
            return schedulerItem;
        }

        /// <summary>
        /// Sets the Weekly frequency for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="daysOfWeek">Required launch days in the specified weeks.</param>
        /// <param name="runAtHour">Scheduler launch hours in weekly frequency.</param>
        /// <param name="runAtMinute">Scheduler launch minutes in weekly frequency.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetWeeklyFrequency(this StiSchedulerItem schedulerItem, StiDaysOfWeek daysOfWeek, int runAtHour = 0, int runAtMinute = 0)
        {
            // Actions already added are kept only if the scheduler was already weekly. Any other
            // frequency is replaced.
            if (!(schedulerItem.Scheduler is StiWeeklyScheduler))
            {
                schedulerItem.Scheduler = new StiWeeklyScheduler();
            }

            ((StiWeeklyScheduler)schedulerItem.Scheduler).DaysOfWeek = daysOfWeek;
            ((StiWeeklyScheduler)schedulerItem.Scheduler).RunAtHour = runAtHour;
            ((StiWeeklyScheduler)schedulerItem.Scheduler).RunAtMinute = runAtMinute;
            return schedulerItem;
        }

        /// <summary>
        /// Sets the Monthly frequency for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="runAtMonth">Months of the year to launch the scheduler.</param>
        /// <param name="runAtDay">Date in the selected month on which the scheduler is started.</param>
        /// <param name="runAtHour">Scheduler launch hours in monthly frequency.</param>
        /// <param name="runAtMinute">Scheduler launch minutes in monthly frequency.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetMonthlyFrequency(this StiSchedulerItem schedulerItem, StiMonths runAtMonth, StiDays runAtDay, int runAtHour = 0, int runAtMinute = 0)
        {
            // This shares the Monthly type with the weekday overload below. Switching between the
            // two keeps the instance and changes only SelectionOfDay.
            if (!(schedulerItem.Scheduler is StiMonthlyScheduler))
            {
                schedulerItem.Scheduler = new StiMonthlyScheduler();
            }

            ((StiMonthlyScheduler)schedulerItem.Scheduler).SelectionOfDay = StiSelectionOfDay.Days;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).RunAtMonth = runAtMonth;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).RunAtDay = runAtDay;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).RunAtHour = runAtHour;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).RunAtMinute = runAtMinute;
            return schedulerItem;
        }

        /// <summary>
        /// Sets the Monthly frequency for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="runAtMonth">Months of the year to launch the scheduler.</param>
        /// <param name="daysOfWeek">Required launch days in the specified month.</param>
        /// <param name="numberOfDays">Weeks of the month in which the start is required.</param>
        /// <param name="runAtHour">Scheduler launch hours in monthly frequency.</param>
        /// <param name="runAtMinute">Scheduler launch minutes in monthly frequency.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetMonthlyFrequency(this StiSchedulerItem schedulerItem, StiMonths runAtMonth, StiDaysOfWeek daysOfWeek, StiNumberOfDays numberOfDays, int runAtHour = 0, int runAtMinute = 0)
        {
            // SelectionOfDay chooses the weekday-and-week mode. Values left over from the
            // day-number mode, such as RunAtDay, stay on the object but are unused in this mode.
            if (!(schedulerItem.Scheduler is StiMonthlyScheduler))
            {
                schedulerItem.Scheduler = new StiMonthlyScheduler();
            }

            ((StiMonthlyScheduler)schedulerItem.Scheduler).SelectionOfDay = StiSelectionOfDay.DaysNumbersOfWeek;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).RunAtMonth = runAtMonth;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).DaysOfWeek = daysOfWeek;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).NumberOfDays = numberOfDays;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).RunAtHour = runAtHour;
            ((StiMonthlyScheduler)schedulerItem.Scheduler).RunAtMinute = runAtMinute;
            return schedulerItem;
        }

        /// <summary>
        /// Sets the Yearly frequency for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="runAtMonth">Months of the year to launch the scheduler.</param>
        /// <param name="runAtDay">Date in the selected month on which the scheduler is started.</param>
        /// <param name="runAtHour">Scheduler launch hours in yearly frequency.</param>
        /// <param name="runAtMinute">Scheduler launch minutes in yearly frequency.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetYearlyFrequency(this StiSchedulerItem schedulerItem, StiMonths runAtMonth, StiDays runAtDay, int runAtHour = 0, int runAtMinute = 0)
        {
            // The Yearly scheduler keeps its existing instance on repeat calls. Any other type is
            // replaced, and its actions with it.
            if (!(schedulerItem.Scheduler is StiYearlyScheduler))
            {
                schedulerItem.Scheduler = new StiYearlyScheduler();
            }

            ((StiYearlyScheduler)schedulerItem.Scheduler).RunAtMonth = runAtMonth;
            ((StiYearlyScheduler)schedulerItem.Scheduler).RunAtDay = runAtDay;
            ((StiYearlyScheduler)schedulerItem.Scheduler).RunAtHour = runAtHour;
            ((StiYearlyScheduler)schedulerItem.Scheduler).RunAtMinute = runAtMinute;
            return schedulerItem;
        }

        /// <summary>
        /// Sets the calendar frequency for the scheduler. 
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="calendarItem">Calendar item on which the scheduler will run.</param>
        /// <param name="runAtHour">Scheduler launch hours in the calendar frequency.</param>
        /// <param name="runAtMinute">Scheduler launch minutes in the calendar frequency.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetCalendarFrequency(this StiSchedulerItem schedulerItem, StiCalendarItem calendarItem, int runAtHour = 0, int runAtMinute = 0)
        {
            // The calendar must be stored first because only its key is written into the
            // scheduler.
            calendarItem.CheckIsStored();

            // The calendar check runs before the type switch, so an unsaved calendar throws before
            // anything is replaced.
            if (!(schedulerItem.Scheduler is StiCalendarScheduler))
            {
                schedulerItem.Scheduler = new StiCalendarScheduler();
            }

            ((StiCalendarScheduler)schedulerItem.Scheduler).CalendarKey = calendarItem.Key;
            ((StiCalendarScheduler)schedulerItem.Scheduler).RunAtHour = runAtHour;
            ((StiCalendarScheduler)schedulerItem.Scheduler).RunAtMinute = runAtMinute;
            return schedulerItem;
        }

        /// <summary>
        /// Sets exception calendar.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="exceptionCalendarItem">Exception calendar for this scheduler.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetExceptionCalendar(this StiSchedulerItem schedulerItem, StiCalendarItem exceptionCalendarItem)
        {
            // The exception calendar must be stored, and this is checked before the scheduler
            // type.
            exceptionCalendarItem.CheckIsStored();

            // Only time-range schedulers take these settings. Set the frequency first, or this
            // throws.
            if (!(schedulerItem.Scheduler is StiTimeRangeScheduler))
            {
                throw new StiNotSupportedException("This type of scheduler does not support Exception Calendar!");
            }

            ((StiTimeRangeScheduler)schedulerItem.Scheduler).ExceptionCalendarKey = exceptionCalendarItem.Key;
            return schedulerItem;
        }

        /// <summary>
        /// Sets date range.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="startDate">Start date of the scheduler period.</param>
        /// <param name="endDate">End date of the scheduler period.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetDateRange(this StiSchedulerItem schedulerItem, DateTime? startDate, DateTime? endDate)
        {
            // Either date may be null, which clears that bound. The order of the dates is not
            // checked here.
            if (!(schedulerItem.Scheduler is StiTimeRangeScheduler))
            {
                throw new StiNotSupportedException("This type of scheduler does not support date range!");
            }

            ((StiTimeRangeScheduler)schedulerItem.Scheduler).StartDate = startDate;
            ((StiTimeRangeScheduler)schedulerItem.Scheduler).EndDate = endDate;
            return schedulerItem;
        }

        /// <summary>
        /// Sets run every option.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="runEvery">The frequency with which the scheduler will be launched.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetRunEvery(this StiSchedulerItem schedulerItem, int runEvery)
        {
            // The value is passed through unchecked, so zero or negative values reach the server
            // as given.
            if (!(schedulerItem.Scheduler is StiTimeRangeScheduler))
            {
                throw new StiNotSupportedException("This type of scheduler does not support RunEvery property!");
            }

            ((StiTimeRangeScheduler)schedulerItem.Scheduler).RunEvery = runEvery;
            return schedulerItem;
        }

        /// <summary>
        /// Sets exclude weekend days option.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="excludeWeekendDays">Indicates exclude weekend days from the scheduler executing.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetExcludeWeekendDays(this StiSchedulerItem schedulerItem, bool excludeWeekendDays)
        {
            // Throws unless the current scheduler is a time-range type.
            if (!(schedulerItem.Scheduler is StiTimeRangeScheduler))
            {
                throw new StiNotSupportedException("This type of scheduler does not support ExcludeWeekendDays property!");
            }

            ((StiTimeRangeScheduler)schedulerItem.Scheduler).ExcludeWeekendDays = excludeWeekendDays;
            return schedulerItem;
        }

        /// <summary>
        /// Sets time zone.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="timeZone">Time zone.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetTimeZone(this StiSchedulerItem schedulerItem, string timeZone)
        {
            // The time zone string is stored unvalidated; the server interprets it.
            if (!(schedulerItem.Scheduler is StiTimeRangeScheduler))
            {
                throw new StiNotSupportedException("This type of scheduler does not support TimeZone property!");
            }

            ((StiTimeRangeScheduler)schedulerItem.Scheduler).TimeZone = timeZone;
            return schedulerItem;
        }

        /// <summary>
        /// Sets run once option.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetRunOnce(this StiSchedulerItem schedulerItem)
        {
            // SetRepeat clears this flag, so calling SetRunOnce after SetRepeat turns repeats off
            // again.
            if (!(schedulerItem.Scheduler is StiTimeRangeScheduler))
            {
                throw new StiNotSupportedException("This type of scheduler does not support RunOnce property!");
            }

            ((StiTimeRangeScheduler)schedulerItem.Scheduler).RunOnce = true;
            return schedulerItem;
        }

        /// <summary>
        /// Sets repeat options for the scheduler.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="repeatCount">Maximum repeat count for the scheduler.</param>
        /// <param name="repeatRate">Repeat rate for the scheduler.</param>
        /// <param name="repeatType">Repeat rate type for the scheduler.</param>
        public static StiSchedulerItem SetRepeat(this StiSchedulerItem schedulerItem, int repeatCount, float repeatRate, StiRepeatType repeatType)
        {
            // Repeat and RunOnce exclude each other, so the flag is cleared here. Count and rate
            // are not range-checked.
            if (!(schedulerItem.Scheduler is StiTimeRangeScheduler))
            {
                throw new StiNotSupportedException("This type of scheduler does not support repeat properties!");
            }

            ((StiTimeRangeScheduler)schedulerItem.Scheduler).RunOnce = false;
            ((StiTimeRangeScheduler)schedulerItem.Scheduler).RepeatCount = repeatCount;
            ((StiTimeRangeScheduler)schedulerItem.Scheduler).RepeatRate = repeatRate;
            ((StiTimeRangeScheduler)schedulerItem.Scheduler).RepeatType = repeatType;

            return schedulerItem;
        }
        #endregion

        #region Status

        /// <summary>
        /// Gets the scheduler status. You need to use a connection with read permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Task with scheduler status.</returns>
        public static async Task<StiSchedulerStatus> GetStatusAsync(this StiSchedulerItem schedulerItem)
        {
            // GetStatus is run on a thread-pool thread, and its exceptions surface through the
            // task.
            var result = await Task.Run(() => GetStatus(schedulerItem));
            return result;
        }

        /// <summary>
        /// Gets the scheduler status. You need to use a connection with read permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Scheduler status.</returns>
        public static StiSchedulerStatus GetStatus(this StiSchedulerItem schedulerItem)
        {
            // Status is looked up by key, so the item must be stored first.
            schedulerItem.CheckIsStored();

            var c = new StiSchedulerCommands.GetStatus { SchedulerItemKey = schedulerItem.Key };
            // The command result is cast without a null check, and the HasValue test reads from
            // it.
            c = schedulerItem.Connection().RunCommand(c) as StiSchedulerCommands.GetStatus;

            // A null ResultStatus means this scheduler kind has no status. That case throws
            // instead of returning a default.
            if (!c.ResultStatus.HasValue)
                throw new StiNotSupportedException("'" + schedulerItem.Name + "' scheduler item does not support status!");

            return c.ResultStatus.Value;
        }

        /// <summary>
        /// Sets the status for the server scheduler. You need to use a connection with execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="status">The selected status.</param>
        /// <returns>Returns scheduler item.</returns>
        public static async Task<StiSchedulerItem> SetStatusAsync(this StiSchedulerItem schedulerItem, StiSchedulerStatus status)
        {
            var result = await Task.Run(() => SetStatus(schedulerItem, status));
            return result;
        }

        /// <summary>
        /// Sets the status for the server scheduler. You need to use a connection with execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <param name="status">The selected status.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem SetStatus(this StiSchedulerItem schedulerItem, StiSchedulerStatus status)
        {
            // The status is sent by key, so local edits are not saved by this call.
            schedulerItem.CheckIsStored();

            var c = new StiSchedulerCommands.SetStatus { SchedulerItemKey = schedulerItem.Key, Status = status };
            // The command result is ignored, so a rejected status change does not throw from this
            // method.
            schedulerItem.Connection().RunCommand(c);

            return schedulerItem;
        }

        /// <summary>
        /// Starts the server scheduler. You need to use a connection with execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem Start(this StiSchedulerItem schedulerItem)
        {
            // Start and Stop are wrappers over SetStatus with the Start and Pause values.
            return schedulerItem.SetStatus(StiSchedulerStatus.Start);
        }

        /// <summary>
        /// Starts the server scheduler. You need to use a connection with execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Returns scheduler item.</returns>
        public static async Task<StiSchedulerItem> StartAsync(this StiSchedulerItem schedulerItem)
        {
            var result = await schedulerItem.SetStatusAsync(StiSchedulerStatus.Start);
            return result;
        }

        /// <summary>
        /// Stops the server scheduler. You need to use a connection with execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Returns scheduler item.</returns>
        public static async Task<StiSchedulerItem> StopAsync(this StiSchedulerItem schedulerItem)
        {
            // Stop maps to Pause, not to a separate stop status.
            var result = await schedulerItem.SetStatusAsync(StiSchedulerStatus.Pause);
            return result;
        }

        /// <summary>
        /// Stops the server scheduler. You need to use a connection with execute permission.
        /// </summary>
        /// <param name="schedulerItem">The scheduler item.</param>
        /// <returns>Returns scheduler item.</returns>
        public static StiSchedulerItem Stop(this StiSchedulerItem schedulerItem)
        {
            // Same as StopAsync: the scheduler is paused.
            return schedulerItem.SetStatus(StiSchedulerStatus.Pause);
        }
        #endregion
    }
}
