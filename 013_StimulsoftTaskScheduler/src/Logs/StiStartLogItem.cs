/*
 * Top-level log entry for one run. It holds start and end times, an optional message and stack
 * trace, and the child items logged during the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.TaskScheduler.Logs
{
    public sealed class StiStartLogItem : StiLogItem
    {
        #region Properties

        public override StiLogItemIdent Ident => StiLogItemIdent.Start;

        [DefaultValue(null)]
        public string Text { get; set; }

        public DateTime StartTime { get; set; }

        [DefaultValue(null)]
        public string Message { get; set; }

        [DefaultValue(null)]
        public string StackTrace { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// Starts empty so children can be added directly. When JSON is read, each child is
        /// recreated by the converter from its own Ident.
        /// </summary>
        public List<StiLogItem> Items { get; set; } = new List<StiLogItem>();

        #endregion

        #region Methods

        public static StiStartLogItem Get(string text, DateTime startTime)
        {
            return new StiStartLogItem
            {
                Text = text,
                StartTime = startTime
            };
        }

        #endregion
    }
}
