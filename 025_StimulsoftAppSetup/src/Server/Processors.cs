/*
 * Four writable suspend intervals for background processors, ranging from 500 ms for tasks to one
 * day for utils.
 */
using System;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public static partial class Processors
        {
            public static TimeSpan ElementsProcessorSuspendTime = TimeSpan.FromHours(1);
            public static TimeSpan EmailsProcessorSuspendTime = TimeSpan.FromSeconds(20);
            public static TimeSpan TasksProcessorSuspendTime = TimeSpan.FromMilliseconds(500);
            public static TimeSpan UtilsProcessorSuspendTime = TimeSpan.FromDays(1);
        }
    }
}
