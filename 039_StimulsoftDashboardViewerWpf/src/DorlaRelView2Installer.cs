using System;
using Microsoft.Web.WebView2.Core;

namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    /// <summary>
    /// Whether the WebView2 browser runtime that the web content element shows its page in is installed on this
    /// machine (it installs nothing).
    /// </summary>
    public static class DorlaRelView2Installer
    {
        public static bool IsInstalled
        {
            get
            {
                try
                {
                    return !string.IsNullOrEmpty(CoreWebView2Environment.GetAvailableBrowserVersionString());
                }
                catch (Exception)
                {
                    // No runtime (WebView2RuntimeNotFoundException) or no loader for this platform.
                    return false;
                }
            }
        }
    }
}
