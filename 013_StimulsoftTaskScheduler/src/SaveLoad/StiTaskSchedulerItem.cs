/*
 * Holds one scheduled task: its trigger settings, optional limits and the list of actions it runs,
 * and keeps that state in a JSON file named after the task's ID. TrySave serializes
 * SaveToJsonObject to the file that GetPath resolves, TryLoadByKey and TryLoadByPath read such a
 * file back through LoadFromJson, and TryDelete removes both the scheduler-service task and the
 * file. Paths live under Stimulsoft/Scheduler in the local application data folder when
 * StiOptions.Engine.FullTrust is set, and fall back to relative paths otherwise or on error. The
 * Try methods swallow or log exceptions instead of throwing.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Report;
using Stimulsoft.TaskScheduler.Core;
using Stimulsoft.TaskScheduler.Core.Trigger;
using Stimulsoft.TaskScheduler.Logs;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using Stimulsoft.TaskScheduler.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Stimulsoft.TaskScheduler.SaveLoad
{
    public sealed class StiTaskSchedulerItem : IStiTaskSchedulerItem
    {
        #region IStiTaskScheduler

        public string ReportGuid { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The ID is the file name key, the task name given to the scheduler service and the value
        /// in the -schedule argument, so changing it after a save points these methods at a
        /// different file and task.
        /// </summary>
        public string ID { get; set; }

        public StiTaskSchedulerRunStatus RunStatus { get; set; }

        public StiQuickTriggerType TriggerType { get; set; }

        public DateTime StartBoundary { get; set; }

        public int Interval { get; set; }

        public bool RunOnLastDayOfMonth { get; set; }

        public bool IsMonthDays { get; set; }

        public int[] DaysOfMonth { get; set; }

        public StiMonthsOfTheYear MonthsOfYear { get; set; }

        public StiDaysOfTheWeek DaysOfWeek { get; set; }

        public StiWhichWeek WeeksOfMonth { get; set; }

        /// <summary>
        /// May be null; only a non-null pattern is saved, and loading creates one only when the key
        /// exists.
        /// </summary>
        public StiRepetitionPatternItem RepetitionPattern { get; set; }

        /// <summary>
        /// Delay, ExecutionTimeLimit and EndBoundary are nullable so that leaving them unset is
        /// distinguishable from a zero or default value; each is written only when set.
        /// </summary>
        public TimeSpan? Delay { get; set; } = null;

        public TimeSpan? ExecutionTimeLimit { get; set; } = null;

        public DateTime? EndBoundary { get; set; } = null;

        public bool Enabled { get; set; }

        /// <summary>
        /// RepetitionPattern, Delay, ExecutionTimeLimit and EndBoundary are added only when not
        /// null and Actions only when it has items, so after a save and load unset values stay null
        /// and Actions stays empty.
        /// </summary>
        public JObject SaveToJsonObject()
        {
            var jObject = new JObject();
            jObject.AddPropertyStringNullOrEmpty("ReportGuid", this.ReportGuid);
            jObject.AddPropertyStringNullOrEmpty("Name", this.Name);
            jObject.AddPropertyStringNullOrEmpty("Description", this.Description);
            jObject.AddPropertyStringNullOrEmpty("ID", this.ID);
            jObject.AddPropertyEnum("RunStatus", this.RunStatus);
            jObject.AddPropertyEnum("TriggerType", this.TriggerType);
            jObject.AddPropertyDateTime("StartBoundary", this.StartBoundary);
            jObject.AddPropertyInt("Interval", this.Interval, 0);
            jObject.AddPropertyBool("RunOnLastDayOfMonth", this.RunOnLastDayOfMonth);
            jObject.AddPropertyBool("IsMonthDays", this.IsMonthDays);
            jObject.AddPropertyIntArray("DaysOfMonth", this.DaysOfMonth);
            jObject.AddPropertyEnum("MonthsOfYear", this.MonthsOfYear);
            jObject.AddPropertyEnum("DaysOfWeek", this.DaysOfWeek);
            jObject.AddPropertyEnum("WeeksOfMonth", this.WeeksOfMonth);
            if (this.RepetitionPattern != null)
            {
                jObject.AddPropertyJObject("RepetitionPattern", this.RepetitionPattern.SaveToJsonObject());
            }

            if (this.Delay != null)
            {
                jObject.AddPropertyTimeSpan("Delay", this.Delay.GetValueOrDefault());
            }

            if (this.ExecutionTimeLimit != null)
            {
                jObject.AddPropertyTimeSpan("ExecutionTimeLimit", this.ExecutionTimeLimit.GetValueOrDefault());
            }

            if (this.EndBoundary != null)
            {
                jObject.AddPropertyDateTime("EndBoundary", this.EndBoundary.GetValueOrDefault());
            }

            jObject.AddPropertyBool("Enabled", this.Enabled);

            // Actions.Count is read without a null check, so the Actions property must not be null
            // here.
            if (this.Actions.Count > 0)
            {
                jObject.AddPropertyJObject("Actions", this.Actions.SaveToJsonObject());
            }

            return jObject;
        }

        /// <summary>
        /// Parses text that must be a JSON object, since the cast fails otherwise, and applies each
        /// known property in document order onto this instance; unknown keys are ignored and
        /// missing keys leave current values.
        /// </summary>
        public void LoadFromJson(string text)
        {
            var json = (JObject)JsonConvert.DeserializeObject(text);
            foreach (var property in json.Properties())
            {
                switch (property.Name)
                {
                    case "ReportGuid":
                        this.ReportGuid = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Name":
                        this.Name = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Description":
                        this.Description = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "ID":
                        this.ID = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "RunStatus":
                        this.RunStatus = StiJsonReportObjectHelper.DeserializeEnum<StiTaskSchedulerRunStatus>(property);
                        break;

                    case "TriggerType":
                        this.TriggerType = StiJsonReportObjectHelper.DeserializeEnum<StiQuickTriggerType>(property);
                        break;

                    case "StartBoundary":
                        this.StartBoundary = StiJsonReportObjectHelper.DeserializeDateTime(property);
                        break;

                    case "Interval":
                        this.Interval = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case "RunOnLastDayOfMonth":
                        this.RunOnLastDayOfMonth = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "IsMonthDays":
                        this.IsMonthDays = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "DaysOfMonth":
                        this.DaysOfMonth = StiJsonReportObjectHelper.DeserializeIntArray(property);
                        break;

                    case "MonthsOfYear":
                        this.MonthsOfYear = StiJsonReportObjectHelper.DeserializeEnum<StiMonthsOfTheYear>(property);
                        break;

                    case "DaysOfWeek":
                        this.DaysOfWeek = StiJsonReportObjectHelper.DeserializeEnum<StiDaysOfTheWeek>(property);
                        break;

                    case "WeeksOfMonth":
                        this.WeeksOfMonth = StiJsonReportObjectHelper.DeserializeEnum<StiWhichWeek>(property);
                        break;

                    case "RepetitionPattern":
                        // A fresh pattern object replaces any existing one before it is filled.
                        this.RepetitionPattern = new StiRepetitionPatternItem();
                        this.RepetitionPattern.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "Delay":
                        this.Delay = StiJsonReportObjectHelper.DeserializeTimeSpan(property);
                        break;

                    case "ExecutionTimeLimit":
                        this.ExecutionTimeLimit = StiJsonReportObjectHelper.DeserializeTimeSpan(property);
                        break;

                    case "EndBoundary":
                        this.EndBoundary = StiJsonReportObjectHelper.DeserializeDateTime(property);
                        break;

                    case "Enabled":
                        this.Enabled = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "Actions":
                        // Actions are appended to the existing collection rather than replacing
                        // it; on a newly created item it starts empty.
                        this.Actions.LoadFromJsonObject((JObject)property.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Resolves the .scheduler file for a key. For key "abc" with FullTrust on and a non-empty
        /// local application data folder, the result is that folder combined with
        /// Stimulsoft/Scheduler/abc.scheduler, and the Scheduler folder is created if missing;
        /// without FullTrust it stays the relative Stimulsoft/Scheduler/abc.scheduler and nothing
        /// is created.
        /// </summary>
        private static string GetPath(string key)
        {
            var path = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler{Path.DirectorySeparatorChar}{key}.scheduler";
            try
            {
                if (StiOptions.Engine.FullTrust)
                {
                    var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (folder.Length != 0)
                    {
                        path = System.IO.Path.Combine(folder, path);
                    }
                }

                var folderPath = System.IO.Path.GetDirectoryName(path);
                if (StiOptions.Engine.FullTrust && !string.IsNullOrWhiteSpace(folderPath) && !Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            catch
            {
                // If resolving or creating the folder threw, fall back to the relative path and
                // try creating its folder; if that also throws, use the bare key plus .scheduler
                // in the current directory.
                try
                {
                    // Reassigned because path may already hold the combined absolute path when the
                    // exception occurred.
                    path = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler{Path.DirectorySeparatorChar}{key}.scheduler";

                    var folderPath = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler";
                    if (StiOptions.Engine.FullTrust && !Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                }
                catch
                {
                    path = key + ".scheduler";
                }
            }
            return path;
        }

        /// <summary>
        /// The task name passed to the scheduler service, as TryDelete does; it is just the ID.
        /// </summary>
        public string GetFinalName()
        {
            return this.ID;
        }

        /// <summary>
        /// For ID "42" this yields "-schedule 42".
        /// </summary>
        public string GetArguments()
        {
            return $"-schedule {this.ID}";
        }

        /// <summary>
        /// Returns the per-task log folder, creating it when FullTrust is on. The built path ends
        /// with a separator, so GetDirectoryName yields the ID folder itself: for ID "42" it is the
        /// local application data folder combined with Stimulsoft/Scheduler/Logs/42, or that
        /// relative path without FullTrust.
        /// </summary>
        public string GetLogFolder()
        {
            var folderPath = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler{Path.DirectorySeparatorChar}Logs{Path.DirectorySeparatorChar}{this.ID}{Path.DirectorySeparatorChar}";
            string path = null;
            try
            {
                if (StiOptions.Engine.FullTrust)
                {
                    var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    path = folder;
                    if (folder.Length != 0)
                    {
                        folderPath = System.IO.Path.Combine(folder, folderPath);
                    }
                }

                path = System.IO.Path.GetDirectoryName(folderPath);
                if (StiOptions.Engine.FullTrust && !string.IsNullOrWhiteSpace(path) && !Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch
            {
                // On failure the shared Logs folder without the ID is returned instead, and if
                // creating it throws too, that path is still returned since it was assigned first.
                try
                {
                    folderPath = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler{Path.DirectorySeparatorChar}Logs{Path.DirectorySeparatorChar}";

                    path = $"Stimulsoft{Path.DirectorySeparatorChar}Scheduler{Path.DirectorySeparatorChar}Logs";
                    if (StiOptions.Engine.FullTrust && !Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                catch
                {
                }
            }

            return path;
        }

        /// <summary>
        /// Designer.exe is expected next to the assembly that contains this class.
        /// </summary>
        public string GetDesignerPath()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Designer.exe");
        }

        /// <summary>
        /// Each step has its own try block, so the file is still deleted when removing the service
        /// task fails; all errors are swallowed.
        /// </summary>
        public void TryDelete()
        {
            try
            {
                StiTaskShedulerService.Instance.StimulsoftFolder.TryDeleteTask(this.GetFinalName());
            }
            catch { }

            try
            {
                var path = GetPath(ID);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch { }
        }

        /// <summary>
        /// Makes sure the target folder exists, then writes the indented JSON from SaveToJsonObject
        /// over the file at GetPath(ID); any failure is swallowed, so callers get no signal that
        /// nothing was saved.
        /// </summary>
        public void TrySave()
        {
            try
            {
                var path = GetPath(ID);
                var folderPath = System.IO.Path.GetDirectoryName(path);
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                var text = JsonConvert.SerializeObject(SaveToJsonObject(), Formatting.Indented);
                StiFileUtils.ProcessReadOnly(path);
                File.WriteAllText(path, text);
            }
            catch { }
        }

        /// <summary>
        /// Resolves the key through GetPath, which may create the scheduler folder as a side
        /// effect, then loads from that path.
        /// </summary>
        public static StiTaskSchedulerItem TryLoadByKey(string key, StiStartLogItem startLog = null)
        {
            var path = GetPath(key);
            return TryLoadByPath(path, startLog);
        }

        /// <summary>
        /// Returns null instead of throwing: a missing file records "File not found" in the log
        /// entry and any other failure records its message and stack trace. The entry is attached
        /// to startLog before loading, when one is given.
        /// </summary>
        public static StiTaskSchedulerItem TryLoadByPath(string path, StiStartLogItem startLog)
        {
            var log = StiActionLogItem.Get("Load SchedulerItem:", path);
            if (startLog != null)
            {
                startLog.Items.Add(log);
            }

            try
            {
                if (!File.Exists(path))
                {
                    log.Exception = "File not found";
                    return null;
                }

                var json = File.ReadAllText(path);
                var item = new StiTaskSchedulerItem();
                item.LoadFromJson(json);
                return item;
            }
            catch (Exception ex)
            {
                log.Message = ex.Message;
                log.StackTrace = ex.StackTrace;
                return null;
            }
        }

        /// <summary>
        /// Joins three localized labels with the trigger type name, GetRunAtTime and the number of
        /// actions into one line.
        /// </summary>
        public string GetItemTitle()
        {
            return
                $"{StiLocalization.Get("PropertyMain", "Type")}: {StiEnumLocHelper.GetTriggerTypeName(this.TriggerType)}. " +
                $"{StiLocalization.Get("Scheduler", "LabelRunAtTime")}: {this.GetRunAtTime()}. " +
                $"{StiLocalization.Get("FormDictionaryDesigner", "Actions")}: {this.Actions.Count}";
        }

        /// <summary>
        /// Once shows the long date without time, the recurring Daily, Weekly and Monthly triggers
        /// show only the short time, and any other type shows the full date and time, all in the
        /// current culture.
        /// </summary>
        internal string GetRunAtTime()
        {
            switch (this.TriggerType)
            {
                case StiQuickTriggerType.Once:
                    return this.StartBoundary.ToLongDateString();

                case StiQuickTriggerType.Daily:
                case StiQuickTriggerType.Weekly:
                case StiQuickTriggerType.Monthly:
                    return this.StartBoundary.ToShortTimeString();

                default:
                    return this.StartBoundary.ToString();
            }
        }

        public override string ToString()
        {
            return $"{this.Name}, {this.ID}, Actions={this.Actions.Count}";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Starts empty and is filled by LoadFromJson; SaveToJsonObject, GetItemTitle and ToString
        /// read its Count, so it should not be set to null.
        /// </summary>
        public StiActionItemCollection Actions { get; set; } = new StiActionItemCollection();
        #endregion
    }
}
