/*
 * Checks whether a WebView2 runtime can be found and, on request, downloads the runtime installer
 * to a temporary file, runs it and waits for it to exit. Any failure during the download or
 * install ends the attempt silently. The temporary installer is deleted afterwards either way.
 */
namespace Stimulsoft.Form.Designer
{
    #region Using
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using Microsoft.Web.WebView2.Core;
    #endregion Using

    internal static class DorlaRelView2RuntimeHelper
    {
        /// <summary>
        /// Returns true when the WebView2 core reports an available browser version. Only the
        /// runtime-not-found exception maps to false; other exceptions propagate to the caller.
        /// </summary>
        internal static bool TestIfRuntimeIsInstalled()
        {
            try { CoreWebView2Environment.GetAvailableBrowserVersionString(); return true; }
            catch (WebView2RuntimeNotFoundException) { return false; }
        }

        internal static void MaybeDownloadAndInstallRuntime()
        {
            string? installerPath = null;
            try
            {
                installerPath = Path.GetTempFileName() + ".exe";
                const string downloadUrl = "https://go.microsoft.com/fwlink/p/?LinkId=2124703";

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                using (var webClient = new WebClient())
                    webClient.DownloadFile(downloadUrl, installerPath);
                Process.Start(installerPath)?.WaitForExit();
            }
            catch { return; }
            finally
            {
                if (installerPath != null)
                    try { File.Delete(installerPath); } catch { }
            }
        }
    }
}
