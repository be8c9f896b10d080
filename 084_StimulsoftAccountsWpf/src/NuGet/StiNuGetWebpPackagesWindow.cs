namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// The NuGet window of the WebP decoder (Stimulsoft.WebP), which the downloader opens when the library is missing.
    /// </summary>
    public class StiNuGetWebpPackagesWindow : StiNuGetLibraryPackagesWindow
    {
        public StiNuGetWebpPackagesWindow(string packageId, string packageVersion) : base(packageId, packageVersion)
        {
        }
    }
}
