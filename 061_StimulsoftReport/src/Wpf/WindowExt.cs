using System.Linq;

namespace Stimulsoft.Report.Wpf
{
    public static class WindowExt
    {
        //There is no standard tool for getting active window
        public static System.Windows.Window GetActiveWindow(this System.Windows.Window window)
        {
            // The extension target is ignored; SingleOrDefault returns null when no window is
            // active.
            return System.Windows.Application.Current.Windows.OfType<System.Windows.Window>()
                .SingleOrDefault(x => x.IsActive);
        }
    }
}
