// Stand-in: the window that downloads a data adapter's NuGet packages (src/NuGet/StiNuGetDataPackagesWindow and the root
// copy, left out: they need the NuGet client and StiNuGetPackageInfo, which no part holds). NuGet is not reached: the
// dialog answers false and nothing is downloaded.
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using System;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    public class StiNuGetDataPackagesWindow : IStiNuGetWindow
    {
        public StiNuGetDataPackagesWindow(StiDataConnector connector)
        {
        }

        public bool IsDownloaded { get; set; }

        public bool? ShowDialog()
        {
            return false;
        }

        public bool? ShowDialog(IntPtr intPtr)
        {
            return false;
        }

        public void Close()
        {
        }
    }
}
