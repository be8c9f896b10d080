/*
 * Table-stored, JSON-serialized status record of a task run: its status, name, timestamps, notice,
 * progress and monitor flag. The Is* flags are derived from Status and excluded from table
 * storage. There are two ways to build one: the parameterless constructor stamps the creation time
 * in UTC and sets Waiting, while the manifest constructor copies the values from a
 * StiTaskManifest. Equality is defined against a manifest, not against another status result.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using System;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiStatusResultJsonConverter))]
    public class StiStatusResult
    {
        #region Properties
        [StiTableField]
        public StiTaskStatus Status { get; set; }

        [StiIgnoreTableField]
        public bool IsWaiting => this.Status == StiTaskStatus.Waiting;

        [StiIgnoreTableField]
        public bool IsRunning => this.Status == StiTaskStatus.Running;

        /// <summary>
        /// True for every terminal status: Finished, Stopped or Error.
        /// </summary>
        [StiIgnoreTableField]
        public bool IsProcessed => this.IsFinished || this.IsStopped || this.IsError;

        [StiIgnoreTableField]
        public bool IsFinished => this.Status == StiTaskStatus.Finished;

        [StiIgnoreTableField]
        public bool IsStopped => this.Status == StiTaskStatus.Stopped;

        [StiIgnoreTableField]
        public bool IsError => this.Status == StiTaskStatus.Error;

        [StiTableField]
        public string Name { get; set; }

        [StiTableIndex]
        [StiTableField]
        public DateTime Created { get; set; }

        [StiTableField]
        public DateTime? Started { get; set; }

        [StiTableField]
        public DateTime? Processed { get; set; }

        [StiTableField]
        public StiNotice Notice { get; set; }

        [StiTableField]
        public float? Progress { get; set; }

        [StiTableField]
        public bool IsMonitorTask { get; set; }

        public virtual StiStatusResultIdent Ident => StiStatusResultIdent.Task;
        #endregion

        #region Methods
        /// <summary>
        /// Returns false for anything that is not a StiTaskManifest, including another
        /// StiStatusResult. Name, Started, Processed and IsMonitorTask are not part of the
        /// comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj is StiTaskManifest) == false)
                return false;

            var manifest = obj as StiTaskManifest;

            return
                this.Created == manifest.Created &&
                this.IsError == manifest.IsError &&
                this.IsFinished == manifest.IsFinished &&
                this.IsProcessed == manifest.IsProcessed &&
                this.IsRunning == manifest.IsRunning &&
                this.IsStopped == manifest.IsStopped &&
                this.IsWaiting == manifest.IsWaiting &&
                StiNotice.Compare(this.Notice, manifest.Notice) &&
                this.Progress == manifest.Progress &&
                this.Status == manifest.Status;
        }

        /// <summary>
        /// Mixes the same fields that Equals compares, using seed 27 and multiplier 13; a null
        /// Notice contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 27;
            hash = (13 * hash) + this.Created.GetHashCode();
            hash = (13 * hash) + this.IsError.GetHashCode();
            hash = (13 * hash) + this.IsFinished.GetHashCode();
            hash = (13 * hash) + this.IsProcessed.GetHashCode();
            hash = (13 * hash) + this.IsRunning.GetHashCode();
            hash = (13 * hash) + this.IsStopped.GetHashCode();
            hash = (13 * hash) + this.IsWaiting.GetHashCode();
            hash = (13 * hash) + (this.Notice?.GetHashCode() ?? 0);
            hash = (13 * hash) + this.Progress.GetHashCode();
            hash = (13 * hash) + this.Status.GetHashCode();

            return hash;
        }

        private void Init()
        {
            this.Created = DateTime.UtcNow;

            this.Progress = null;
            this.Status = StiTaskStatus.Waiting;
        }

        public StiStatusResult()
        {
            Init();
        }

        /// <summary>
        /// Does not call Init, so Created comes from the manifest rather than the current time. A
        /// null manifest throws on the first field read.
        /// </summary>
        public StiStatusResult(StiTaskManifest manifest)
        {
            this.Name = manifest.Name;
            this.Notice = manifest.Notice;
            this.Created = manifest.Created;
            this.Processed = manifest.Processed;
            this.Progress = manifest.Progress;
            this.Started = manifest.Started;
            this.Status = manifest.Status;
            this.IsMonitorTask = manifest.IsMonitorTask;
        }
        #endregion
    }
}
