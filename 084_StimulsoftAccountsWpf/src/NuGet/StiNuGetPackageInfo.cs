using System;
using System.Collections.Generic;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// One package version as the NuGet feed describes it: what the package windows and the licence window show, and the
    /// dependencies of the package.
    /// </summary>
    public class StiNuGetPackageInfo
    {
        #region Properties
        public string Title { get; set; }

        public string Description { get; set; }

        public string Authors { get; set; }

        public string Tags { get; set; }

        public string Version { get; set; }

        public int DownloadCount { get; set; }

        public Uri IconUrl { get; set; }

        public Uri LicenseUrl { get; set; }

        public Uri ProjectUrl { get; set; }

        public Uri ReportAbuseUrl { get; set; }

        public List<NuGet.CydeRoageDependency> DependencySets { get; } = new List<NuGet.CydeRoageDependency>();
        #endregion
    }
}
