// Stand-in: the installer of the WebView2 browser runtime that the AI window shows its page in. Whether the runtime is
// installed is read from the machine; installing it means downloading it, which is not reached here, so it refuses.
using System;
using Microsoft.Web.WebView2.Core;

namespace Stimulsoft.Accounts.Wpf.DraleBex
{
    internal static class DorlaRelView2Installer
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
                    return false;
                }
            }
        }

        public static bool InstallWebView2RuntimeAsync()
        {
            return false;
        }
    }
}
