/*
 * Static entry point whose Show overloads mirror System.Windows.MessageBox. Each shorter overload
 * fills missing arguments with a null owner, an empty caption, the OK button set or no icon, then
 * forwards until the five-argument overload is reached. That overload picks the window type by
 * message length, shows it modally and returns the window's Result once ShowDialog returns.
 */
namespace Stimulsoft.Controls.Wpf
{
    public static class CloudMessageBox
    {
        public static System.Windows.MessageBoxResult Show(string messageBoxText)
        {
            return Show(null, messageBoxText, string.Empty);
        }

        public static System.Windows.MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Show(null, messageBoxText, caption);
        }

        public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string messageBoxText)
        {
            return Show(owner, messageBoxText, string.Empty);
        }

        public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string messageBoxText, string caption)
        {
            return Show(owner, messageBoxText, caption, System.Windows.MessageBoxButton.OK);
        }

        public static System.Windows.MessageBoxResult Show(string messageBoxText, string caption, System.Windows.MessageBoxButton button)
        {
            return Show(null, messageBoxText, caption, button);
        }

        public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string messageBoxText, string caption, System.Windows.MessageBoxButton button)
        {
            return Show(owner, messageBoxText, caption, button, System.Windows.MessageBoxImage.None);
        }

        public static System.Windows.MessageBoxResult Show(string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            return Show(null, messageBoxText, caption, button, icon);
        }

        public static System.Windows.MessageBoxResult Show(string messageBoxText, System.Windows.MessageBoxImage icon)
        {
            return Show(null, messageBoxText, string.Empty, System.Windows.MessageBoxButton.OK, icon);
        }

        public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string messageBoxText, System.Windows.MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, string.Empty, System.Windows.MessageBoxButton.OK, icon);
        }

        public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string messageBoxText, string caption, System.Windows.MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, caption, System.Windows.MessageBoxButton.OK, icon);
        }

        public static System.Windows.MessageBoxResult Show(System.Windows.Window owner, string messageBoxText, string caption, 
            System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            // Texts of up to 300 characters go whole to CloudMessageBoxWindow. Longer ones go to
            // CloudLongMessageBoxWindow, which shows a 250-character preview. For example, 300
            // characters gives the short window and 301 the long one. A null messageBoxText throws
            // on Length. The cast gives both branches the common type Window.
            System.Windows.Window messageBox = (messageBoxText.Length <= 300) 
                ? (System.Windows.Window)new CloudMessageBoxWindow(owner, messageBoxText, caption, button, icon)
                : new CloudLongMessageBoxWindow(owner, messageBoxText, caption, button, icon);
            messageBox.ShowDialog();
            // Both window types implement IStiCloudMessageBoxWindow, so Result is read through
            // that interface. It holds the clicked button's value, or the constructor's default if
            // the dialog closed another way.
            return ((IStiCloudMessageBoxWindow)messageBox).Result;
        }
    }
}
