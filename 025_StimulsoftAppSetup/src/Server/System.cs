using System;
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        /// <summary>
        /// Contains options for Standard System.
        /// </summary>
        public static partial class System
        {
            /// <summary>
            /// DefaultValue on an auto-property describes the initializer and does not assign it.
            /// </summary>
            [DefaultValue("")]
            public static string GuestKey { get; set; } = "";

            /// <summary>
            /// Maximum size of files to be added to a solid (not packed) zip file (file bigger than this size will be separate from a solid file) (default is 100Mb).
            /// </summary>
            [DefaultValue(100000000L)]
            public static long MaxSolidFileSize = 100000000;

            /// <summary>
            /// Viewer request timeout (in second).
            /// </summary>
            [DefaultValue(30)]
            public static int RequestTimeoutViewer = 30;

            /// <summary>
            /// Designer request timeout (in second).
            /// </summary>
            [DefaultValue(30)]
            public static int RequestTimeoutDesigner = 30;

            /// <summary>
            /// Maximum number of items in one signal.
            /// </summary>
            public const int MaxItemsInOneSignal = 20;

            /// <summary>
            /// Processor count to run the report task.
            /// </summary>
            [DefaultValue(4)]
            public static int TaskProcessorsCount = 4;

            /// <summary>
            /// Business object life time that is locked using WaitBusinessObject method.
            /// </summary>
            public static TimeSpan BusinessObjectLifeTime = TimeSpan.FromDays(30);

            /// <summary>
            /// One second, twice the 0.5-second progress intervals in Reports.
            /// </summary>
            public static TimeSpan InvokeProgressEachTime = TimeSpan.FromSeconds(1);

            /// <summary>
            /// Notification lock life time.
            /// </summary>
            public static TimeSpan LockedNotificationLifeTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Semaphore life time.
            /// </summary>
            public static TimeSpan SemaphoreLifeTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Signals live 10 minutes, and log elements below live one day.
            /// </summary>
            public static TimeSpan SignalLifeTime = TimeSpan.FromMinutes(10);

            public static TimeSpan LogElementsLifeTime = TimeSpan.FromDays(1);

            /// <summary>
            /// Off by default, unlike AllowPacking below.
            /// </summary>
            [DefaultValue(false)]
            public static bool AllowThread { get; set; } = false;

            [DefaultValue(true)]
            public static bool AllowPacking { get; set; } = true;

            /// <summary>
            /// One hour, the same as the semaphore and notification lock lifetimes above.
            /// </summary>
            public static TimeSpan TaskManifestLifeTime = TimeSpan.FromHours(1);

            /// <summary>
            /// Off by default. Keep the attribute and the initializer equal.
            /// </summary>
            [DefaultValue(false)]
            public static bool DelayForReturnTaskCommand = false;
        }
    }
}
