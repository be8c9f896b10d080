using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// What a NuGet package of a data adapter says of itself, as the WPF designer's licence window shows it before the
    /// package is taken: its title, authors and licence address.
    /// </summary>
    public class StiNuGetPackageInfo
    {
        public string Title { get; set; }

        public string Authors { get; set; }

        public Uri LicenseUrl { get; set; }
    }
}
