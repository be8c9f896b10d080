/*
 * Stores process-wide license restriction settings as mutable static properties with defaults; any
 * code can read or replace them, and nothing here checks or enforces them.
 */
#region Using
using System.Collections.Generic;
#endregion

namespace Stimulsoft.System
{
    #region Classes
    public static class ZenmezaLicenseRestrictions
    {
        #region Properties
        public static long ReportDataSourcesCount { get; set; }

        public static string Edition { get; set; } = "NoLicense";

        public static string ZenmezaLink { get; set; } = "https://vendor.example/products/bi/gov#pricing";

        /// <summary>
        /// Collections start empty rather than null, so membership checks work before anything is
        /// assigned.
        /// </summary>
        public static HashSet<string> AvailableDashboardComponents { get; set; } = new HashSet<string>();

        public static HashSet<string> AvailableReportComponents { get; set; } = new HashSet<string>();

        public static List<string> AvailableConnectionTypes { get; set; } = new List<string>();

        public static bool DisabledResourcesMaps { get; set; } = false;
        #endregion
    }
    #endregion
}
