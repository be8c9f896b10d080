/*
 * One writable connection timeout that starts at 30; DefaultValueAttribute is only metadata, and
 * the initializer sets the value.
 */
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public static partial class Data
        {
            [DefaultValue(30)]
            public static int ConnectionTimeOut = 30;
        }
    }
}
