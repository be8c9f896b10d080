/*
 * Wraps a single, settable list of task scheduler items.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.TaskScheduler.SaveLoad
{
    public sealed class StiTaskSchedulerItemCollection
    {
        #region Properties
        /// <summary>
        /// Starts as an empty list, so it reads as non-null unless a caller assigns null.
        /// </summary>
        public List<StiTaskSchedulerItem> Items { get; set; } = new List<StiTaskSchedulerItem>();
        #endregion
    }
}
