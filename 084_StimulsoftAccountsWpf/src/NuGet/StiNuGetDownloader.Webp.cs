using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// The WebP decoder's download, which Base's IStiNuGetDownloader asks for (StiWebpHelper calls it when the decoder is
    /// missing), in the form of the other libraries' downloads.
    /// </summary>
    public partial class StiNuGetDownloader
    {
        #region Fields
        private static bool isRunDownloadWebp = false;
        #endregion

        #region Methods
        public void RunDownloadWebp()
        {
            if (isRunDownloadWebp)
                return;

            isRunDownloadWebp = true;

            var window = new StiNuGetWebpPackagesWindow(StiWebpHelper.AssemblyName, StiWebpHelper.AssemblyVersion);

            var control = Application.OpenForms.Cast<Form>().LastOrDefault();
            if (control != null)
                StiWindowHelper.SetOwner(window, control.Handle);

            window.ShowDialog();

            isRunDownloadWebp = false;
        }
        #endregion
    }
}
