/*
 * Sets a WPF window's owner from either another WPF Window or a native window handle passed as
 * IntPtr; any other owner value, null included, leaves the window unchanged.
 */
using System.Windows;
using System.Windows.Interop;

namespace Stimulsoft.Wizard.Wpf.Helpers
{
    public static class StiWindowOwnerHelper
    {
        public static void Set(Window window, object owner)
        {
            if (owner is Window)
            {
                window.Owner = (Window)owner;
            }
            else if (owner is System.IntPtr)
            {
                var helper = new WindowInteropHelper(window);
                helper.Owner = (System.IntPtr)owner;
            }
        }
    }
}
