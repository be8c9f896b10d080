namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// The NuGet window of the Excel library (Stimulsoft.LibExcel), which the downloader opens when the library is missing.
    /// </summary>
    public class StiNuGetLibExcelPackagesWindow : StiNuGetLibraryPackagesWindow
    {
        public StiNuGetLibExcelPackagesWindow(string packageId, string packageVersion) : base(packageId, packageVersion)
        {
        }
    }
}
