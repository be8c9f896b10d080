/*
 * Tracks one task's state for display or storage. A manifest starts in Waiting with a UTC creation
 * time, and the status flags are read straight from Status, with IsProcessed covering the three
 * end states Finished, Stopped and Error. The constructors build a manifest from a key, a task or
 * a task command, taking the key and name from that source. Equals and GetHashCode use the same
 * values: creation time, the status flags, notice, progress and status.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiTaskManifest : StiManifest
    {
        [DefaultValue(StiStatusResultIdent.Task)]
        public StiStatusResultIdent ResultType { get; set; }

        public string Name { get; set; }

        public DateTime Created { get; set; }

        public DateTime? Started { get; set; }

        public DateTime? Processed { get; set; }

        public StiTaskStatus Status { get; set; }

        public StiNotice Notice { get; set; }

        public float? Progress { get; set; }

        public bool IsMonitorTask { get; set; }

        [StiIgnoreTableField]
        public bool IsWaiting => Status == StiTaskStatus.Waiting;

        [StiIgnoreTableField]
        public bool IsRunning => Status == StiTaskStatus.Running;

        /// <summary>
        /// Any end state counts as processed, while a Waiting or Running task does not.
        /// </summary>
        [StiIgnoreTableField]
        public bool IsProcessed => IsFinished || IsStopped || IsError;

        [StiIgnoreTableField]
        public bool IsFinished => Status == StiTaskStatus.Finished;

        [StiIgnoreTableField]
        public bool IsStopped => Status == StiTaskStatus.Stopped;

        [StiIgnoreTableField]
        public bool IsError => Status == StiTaskStatus.Error;

        public StiTaskManifest()
        {
            Created = DateTime.UtcNow;
            Status = StiTaskStatus.Waiting;
            // Progress stays null until a value is assigned.
            Progress = null;
            ResultType = StiStatusResultIdent.Task;
        }

        public StiTaskManifest(string key, StiStatusResultIdent resultType)
        {
            Created = DateTime.UtcNow;
            Key = key;
            ResultType = resultType;
            Status = StiTaskStatus.Waiting;
        }

        public StiTaskManifest(StiTask task, StiStatusResultIdent resultType = StiStatusResultIdent.Task)
        {
            Created = DateTime.UtcNow;
            IsMonitorTask = task.IsMonitorTask;
            Key = task.Key;
            // Every occurrence of "Task" is removed from the ident name, not only a trailing one,
            // so the name TaskRunTask would become Run.
            Name = task.Ident.ToString().Replace("Task", string.Empty);
            Status = StiTaskStatus.Waiting;
            ResultType = resultType;
        }

        public StiTaskManifest(IStiTaskCommand task)
        {
            Created = DateTime.UtcNow;
            // The task key is used when StiKeyHelper.IsKey accepts it, and the result task key is
            // taken otherwise.
            Key = StiKeyHelper.IsKey(task.TaskKey) ? task.TaskKey : task.ResultTaskKey;
            Status = StiTaskStatus.Waiting;
            ResultType = StiStatusResultIdent.Task;

            // Only a command object gets a name, which is the text of its ident. Other task
            // commands leave Name null.
            if (task is StiCommand command) Name = command.Ident.ToString();
        }

        /// <summary>
        /// Key and Name are not part of the comparison, so only times, status flags, notice,
        /// progress and status decide equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is StiTaskManifest)) return false;
            var item = obj as StiTaskManifest;

            return Created == item.Created &&
                   IsError == item.IsError &&
                   IsFinished == item.IsFinished &&
                   IsProcessed == item.IsProcessed &&
                   IsRunning == item.IsRunning &&
                   IsStopped == item.IsStopped &&
                   IsWaiting == item.IsWaiting &&
                   StiNotice.Compare(Notice, item.Notice) &&
                   Progress == item.Progress &&
                   Status == item.Status;
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running value by 13 and adds one value's hash, so the first
            // step gives 13 × 27 = 351 plus the hash of Created.
            var hash = 27;

            hash = (13 * hash) + Created.GetHashCode();
            hash = (13 * hash) + IsError.GetHashCode();
            hash = (13 * hash) + IsFinished.GetHashCode();
            hash = (13 * hash) + IsProcessed.GetHashCode();
            hash = (13 * hash) + IsRunning.GetHashCode();
            hash = (13 * hash) + IsStopped.GetHashCode();
            hash = (13 * hash) + IsWaiting.GetHashCode();
            // A null Notice contributes 0.
            hash = (13 * hash) + (Notice?.GetHashCode() ?? 0);
            // A null Progress hashes to 0, the same as a null Notice.
            hash = (13 * hash) + Progress.GetHashCode();
            hash = (13 * hash) + Status.GetHashCode();

            return hash;
        }
    }
}
