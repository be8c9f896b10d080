/*
 * Abstract base for server tasks that are stored in tables and serialized as JSON. Subclasses
 * supply Ident, whose serialized value StiTaskJsonConverter reads to choose the instance through
 * StiTaskCreator, and they may override Run, which does nothing by default. TaskOwner is not
 * stored, and GetOwnerTask falls back to the task itself, so it never returns null.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    [JsonConverter(typeof(StiTaskJsonConverter))]
    public abstract class StiTask : StiKeyObject
    {
        #region Properties
        [StiTableField]
        [StiTableIndex]
        [DefaultValue(null)]
        public DateTime? LockTime { get; set; }

        [StiTableField]
        [DefaultValue(null)]
        public string NotificationKey { get; set; }

        [StiIgnoreTableField]
        [Browsable(false)]
        [DefaultValue(null)]
        public StiTask TaskOwner { get; set; }

        [StiTableField]
        [DefaultValue(null)]
        public string UserKey { get; set; }

        //Results

        [StiTableField]
        public DateTime Created { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Defaults to true, so a task reports success until something sets it to false.
        /// </summary>
        [StiTableField]
        [DefaultValue(true)]
        public bool ResultSuccess { get; set; } = true;

        [DefaultValue(null)]
        public StiNotice ResultNotice { get; set; }

        [DefaultValue(false)]
        public bool ResultNotificationErrorProcessed { get; set; }
        #endregion

        #region Properties
        public abstract StiTaskIdent Ident { get; }

        public StiTask GetOwnerTask()
        {
            return this.TaskOwner ?? this;
        }

        /// <summary>
        /// True only for the two monitor idents.
        /// </summary>
        public bool IsMonitorTask => 
            Ident == StiTaskIdent.MonitorRetrieveProcessors || Ident == StiTaskIdent.MonitorSetProcessorStatus;
        #endregion

        #region Methods
        public virtual void Run(IStiCore core)
        {

        }
        #endregion
    }
}
