/*
 * Optional capabilities that scheduler classes opt into; StiScheduler casts itself to them, so
 * status and notify-user checks yield null or false for schedulers like StiOnceScheduler.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Schedulers.Objects
{
    internal interface IStiSchedulerStatus
    {
        #region Properties
        StiSchedulerStatus Status { get; set; }
        #endregion
    }

    internal interface IStiSchedulerTimeZone
    {
        #region Properties
        string TimeZone { get; set; }
        #endregion
    }

    internal interface IStiSchedulerNotifyUsers
    {
        #region Properties
        /// <summary>
        /// IsNotifyUsersDefined is true only when at least one entry passes StiKeyHelper.IsKey.
        /// </summary>
        List<string> NotifyUsers { get; set; }
        #endregion
    }
}
