/*
 * Returns the application's one active window, or null if there is none; the window it is called
 * on is not used.
 */
using System.Linq;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf
{
    public static class WindowExt
    {
        public static Window GetActiveWindow(this Window window)
        {
            return Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);
        }
    }
}
