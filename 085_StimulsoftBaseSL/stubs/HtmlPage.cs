// Stand-in for Silverlight's browser bridge (System.Windows.Browser, part of the Silverlight runtime, which no
// registry serves). It answers as a page outside a browser: there is no hosting browser window, so HtmlPage.Window
// is null and IsEnabled is false.
using System;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static bool IsEnabled => false;

        public static HtmlWindow Window => null;
    }

    public sealed class HtmlWindow
    {
        private HtmlWindow()
        {
        }

        public void Navigate(Uri navigateToUri, string target)
        {
            throw new InvalidOperationException("No browser hosts this page.");
        }
    }
}
