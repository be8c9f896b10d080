/*
 * Ten independent switches for log targets, each a public static field that can be changed at
 * runtime. Only the exception table and the monitor targets start enabled, and every other target
 * starts off.
 */
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public static partial class Log
        {
            /// <summary>
            /// DefaultValue only describes the default to designers and serializers and never sets
            /// the field, so a changed default must be edited in both places.
            /// </summary>
            [DefaultValue(false)]
            public static bool AllowWriteToDebug = false;

            [DefaultValue(false)]
            public static bool AllowWriteToConsole = false;

            [DefaultValue(false)]
            public static bool AllowWriteToEventLog = false;

            [DefaultValue(false)]
            public static bool AllowWriteToFile = false;

            [DefaultValue(false)]
            public static bool AllowWriteToTrace = false;

            [DefaultValue(true)]
            public static bool AllowWriteToExceptionTable = true;

            [DefaultValue(false)]
            public static bool AllowWriteToLogTable = false;

            [DefaultValue(true)]
            public static bool AllowWriteToMonitor = true;

            [DefaultValue(false)]
            public static bool AllowWriteToCommandErrors = false;

            [DefaultValue(false)]
            public static bool AllowWriteToWorkspaceLog = false;
        }
    }
}
