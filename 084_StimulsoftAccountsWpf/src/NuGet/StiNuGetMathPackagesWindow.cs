namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// The NuGet window of the math formula library (Stimulsoft.Math), which the downloader opens when the library is missing.
    /// </summary>
    public class StiNuGetMathPackagesWindow : StiNuGetLibraryPackagesWindow
    {
        public StiNuGetMathPackagesWindow(string packageId, string packageVersion) : base(packageId, packageVersion)
        {
        }
    }
}
