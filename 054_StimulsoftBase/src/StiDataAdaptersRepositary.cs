using System;
using System.IO;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The folder where the data adapters downloaded from NuGet are kept: one sub-folder for each
    /// package version, named "package-version".
    /// </summary>
    public static class StiDataAdaptersRepositary
    {
        #region Properties
        public static string RootFolder =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "DataAdapters");
        #endregion

        #region Methods
        public static string GetDataAdapterVersionFolder(string packageId, string version)
        {
            return Path.Combine(RootFolder, string.IsNullOrEmpty(version) ? packageId : packageId + "-" + version);
        }
        #endregion
    }
}
