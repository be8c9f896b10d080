/*
 * Shows a cloud message box modally and returns the user's choice as a MessageBoxResult. Every
 * overload fills in defaults and forwards to the five-argument Show, which picks the long-text
 * window or the standard window by message length, blocks until it closes, and reads the result
 * through IStiCloudMessageBoxWindow.
 */
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public static class CloudMessageBox
    {
        /// <summary>
        /// Overloads fill in missing arguments with a null owner, an empty caption, the OK button
        /// and MessageBoxImage.None.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(null, messageBoxText, string.Empty);
        }
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Show(null, messageBoxText, caption);
        }
        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return Show(owner, messageBoxText, string.Empty);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(null, messageBoxText, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(owner, messageBoxText, caption, button, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(null, messageBoxText, caption, button, icon);
        }

        public static MessageBoxResult Show(string messageBoxText, MessageBoxImage icon)
        {
            return Show(null, messageBoxText, string.Empty, MessageBoxButton.OK, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, string.Empty, MessageBoxButton.OK, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Window messageBox;
            // messageBoxText must not be null because its Length is read here. Texts longer than
            // 300 characters go to CloudLongMessageBoxWindow, which previews 250 of them. A text
            // of exactly 300 still uses CloudMessageBoxWindow.
            if (messageBoxText.Length > 300)
            {
                messageBox = new CloudLongMessageBoxWindow(owner, messageBoxText, caption, button, icon);
            }
            else {
                messageBox = new CloudMessageBoxWindow(owner, messageBoxText, caption, button, icon);
            }
            
            // ShowDialog blocks until the window closes, so Result is read only after a button
            // handler has set it or Escape has left the preset in place.
            messageBox.ShowDialog();
            return ((IStiCloudMessageBoxWindow)messageBox).Result;
        }
    }
}
