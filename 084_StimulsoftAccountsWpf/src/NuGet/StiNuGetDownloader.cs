/*
 * Shows modal download windows for three fixed add-on libraries, and downloads the NuGet packages
 * listed by a data connector's family. Each Run method holds a static flag, so a call made while
 * its dialog is still open returns at once. RunDownloaderAsync asks for licence acceptance on
 * packages outside the Stimulsoft.Data prefix, then calls SaveFileAsync. SaveFileAsync runs
 * DownloadPrivate on the thread pool, so a download failure comes back as a returned exception.
 */
using NuGet.Common;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Resolver;
using NuGet.Versioning;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Exception = System.Exception;
using ISettings = NuGet.Configuration.ISettings;
using Newtonsoft.Json;
using Stimulsoft.Accounts.Wpf.Exceptions;

#pragma warning disable CS4014

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    public partial class StiNuGetDownloader : IStiNuGetDownloader
    {
        #region Fields
        /// <summary>
        /// Static, so the guard spans all instances. It is set before ShowDialog and cleared after
        /// it returns, which blocks re-entry only while the modal window is open.
        /// </summary>
        private static bool isRunDownloadSvg = false;
        private static bool isRunDownloadMath = false;
        private static bool isRunDownloadLibExcell = false;
        #endregion

        #region IStiNuGetDownloader.Methods
        public void RunDownloadSvg()
        {
            if (isRunDownloadSvg)
                return;

            isRunDownloadSvg = true;

            var window = new StiNuGetSvgPackagesWindow("Stimulsoft.Svg", StiSvgHelper.AssemblyVersion);

            // The most recently opened form becomes the owner; with no form open, the dialog has
            // no owner.
            var control = Application.OpenForms.Cast<Form>().LastOrDefault();
            if (control != null)
                StiWindowHelper.SetOwner(window, control.Handle);

            window.ShowDialog();

            isRunDownloadSvg = false;
        }

        public void RunDownloadMath()
        {
            if (isRunDownloadMath)
                return;

            isRunDownloadMath = true;

            var window = new StiNuGetMathPackagesWindow(StiMathHelper.AssemblyName, "2023.2.1");

            var control = Application.OpenForms.Cast<Form>().LastOrDefault();
            if (control != null)
                StiWindowHelper.SetOwner(window, control.Handle);

            window.ShowDialog();

            isRunDownloadMath = false;
        }

        public void RunDownloadLibExcell()
        {
            if (isRunDownloadLibExcell)
                return;

            isRunDownloadLibExcell = true;

            var window = new StiNuGetLibExcelPackagesWindow("Stimulsoft.LibExcel", "2022.4.1");

            var control = Application.OpenForms.Cast<Form>().LastOrDefault();
            if (control != null)
                StiWindowHelper.SetOwner(window, control.Handle);

            window.ShowDialog();

            isRunDownloadLibExcell = false;
        }

        public async Task RunDownloaderAsync(StiDataConnector dataConnector, IntPtr intPtr)
        {
            // A null connector or a null family list ends the call before any window appears.
            var dataConnectors = dataConnector?.GetFamilyConnectors();
            if (dataConnectors == null)
                return;

            try
            {
                foreach (StiDataConnector connector in dataConnectors)
                {
                    if (connector.NuGetPackages == null)
                        continue;

                    // Null and empty names are skipped. The method returns after the first name
                    // that passes the licence step, so at most one package is downloaded per call.
                    foreach (var packageName in connector.NuGetPackages.Where(s => !string.IsNullOrEmpty(s)))
                    {
                        //License check
                        if (!packageName.StartsWith("Stimulsoft.Data"))
                        {
                            // When the lookup returns null, this name is skipped without a licence
                            // prompt.
                            var npi = await StiNuGetV3Helper.GetPackageInfoFromNuGet(packageName, connector.NuGetVersion);
                            if (npi == null)
                                continue;

                            var vm = new StiNuGetLicenceWindow(npi);
                            // The helper is used only to set the native owner handle on the WPF
                            // window.
                            new WindowInteropHelper(vm) {Owner = intPtr};

                            // Declining or closing the licence window ends the run with nothing
                            // downloaded.
                            if (vm.ShowDialog() != true)
                                return;
                        }

                        // Download errors arrive as a value and are shown here, while lookup or
                        // dialog exceptions go to the catch below.
                        var error = await SaveFileAsync(packageName, connector.NuGetVersion, StiNuGetDonloderRepository.Adapters);
                        if (error != null)
                            StiWpfExceptionProvider.Show(error, null, false);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                StiWpfExceptionProvider.Show(e, null, false);
            }
        }

        internal static Task<Exception> SaveFileAsync(string id, string version, StiNuGetDonloderRepository repository)
        {
            return Task.Run(() => DownloadPrivate(id, version, repository));
        }

        internal static Exception DownloadPrivate(string id, string version, StiNuGetDonloderRepository repository)
        {
            try
            {
                StiNuGetV3Helper.DownloadFullPackageFromNuGet(id, version, repository);
            }
            catch (Exception e)
            {
                // Exceptions are returned rather than thrown, so the task never faults; null means
                // success.
                return e;
            }

            return null;
        }
        #endregion

        #region Ctor
        public StiNuGetDownloader() 
        {
            // When the OS default is in use, the setting is left alone. Otherwise TLS 1.2 is added
            // to the enabled protocols without removing any.
            if (ServicePointManager.SecurityProtocol != SecurityProtocolType.SystemDefault)
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
        #endregion
    }
}
