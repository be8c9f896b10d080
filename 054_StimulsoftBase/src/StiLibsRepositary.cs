using System;
using System.IO;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The folder where the libraries downloaded from NuGet (the SVG, math and Excel libraries) are kept: one sub-folder for
    /// each package version, named "package-version", as the data adapters' folder.
    /// </summary>
    public static class StiLibsRepositary
    {
        #region Properties
        public static string RootFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "Libs");
        #endregion

        #region Methods
        public static string GetLibsVersionFolder(string packageId, string version)
        {
            return Path.Combine(RootFolder, string.IsNullOrEmpty(version) ? packageId : packageId + "-" + version);
        }
        #endregion
    }
}
