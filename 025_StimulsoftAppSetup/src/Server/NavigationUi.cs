/*
 * Nine settable flags for navigation items, from New through About, all starting true. They are
 * independent auto-properties with no checks, so every combination is accepted, including all
 * false.
 */
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public partial class NavigationUi
        {
            /// <summary>
            /// Unlike the Log and Data members, these are properties, so code that reads this
            /// config by reflection must look up properties here.
            /// </summary>
            [DefaultValue(true)]
            public static bool ShowNew { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowAllElements { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowReports { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowDashboards { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowData { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowSystem { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowSchedulers { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowUsers { get; set; } = true;

            [DefaultValue(true)]
            public static bool ShowAbout { get; set; } = true;
        }
    }
}
