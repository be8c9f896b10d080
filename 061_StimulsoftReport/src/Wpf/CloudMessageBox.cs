using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf.Images;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Media;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Simple replacement for System.Windows.MessageBox
    /// </summary>
    public static class CloudMessageBox
    {
        #region Methods
        /// <summary>
        /// Displays a message box that has a message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(string messageBoxText)
        {
            // Overloads without a caption show an empty title, without an owner open an unowned
            // dialog, and without a button set show OK alone. With MessageBoxImage.None an OK box
            // has no image and plays no sound.
            return CloudMessageBox.Show(null, messageBoxText, string.Empty, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>
        /// Displays a message box that has a message and title bar caption; and that returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return CloudMessageBox.Show(null, messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>
        /// Displays a message box that has owner window and a message and returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return CloudMessageBox.Show(owner, messageBoxText, string.Empty, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>
        /// Displays a message box that has owner window, a message and title bar caption; and that returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            return CloudMessageBox.Show(owner, messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption; and offers a choice among different buttons.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="button">A System.Windows.MessageBoxButton value that specifies the button or buttons to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            // Even without an icon, OKCancel, YesNo and YesNoCancel show the question icon,
            // because both windows substitute it for None.
            return CloudMessageBox.Show(null, messageBoxText, caption, button, MessageBoxImage.None);
        }

        /// <summary>
        /// Displays a message box that has a owner, message, title bar caption; and offers a choice among different buttons.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="button">A System.Windows.MessageBoxButton value that specifies the button or buttons to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return CloudMessageBox.Show(owner, messageBoxText, caption, button, MessageBoxImage.None);
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption, image; and offers a choice among different buttons.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="button">A System.Windows.MessageBoxButton value that specifies the button or buttons to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return CloudMessageBox.Show(null, messageBoxText, caption, button, icon);
        }

        /// <summary>
        /// Displays a message box that has message and image; and that returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(string messageBoxText, MessageBoxImage icon)
        {
            return CloudMessageBox.Show(null, messageBoxText, string.Empty, MessageBoxButton.OK, icon);
        }

        /// <summary>
        /// Displays a message box that has a message, image; and that returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxImage icon)
        {
            return CloudMessageBox.Show(owner, messageBoxText, string.Empty, MessageBoxButton.OK, icon);
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption, and image; and that returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxImage icon)
        {
            return CloudMessageBox.Show(null, messageBoxText, caption, MessageBoxButton.OK, icon);
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption, and image; and that returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        /// <filterpriority>1</filterpriority>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxImage icon)
        {
            return CloudMessageBox.Show(owner, messageBoxText, caption, MessageBoxButton.OK, icon);
        }

        /// <summary>
        /// Displays a message box that has a message, title bar caption, button, and image; and that returns a result.
        /// </summary>
        /// <param name="messageBoxText">A System.String that specifies the text to display.</param>
        /// <param name="caption">A System.String that specifies the title bar caption to display.</param>
        /// <param name="button">A System.Windows.MessageBoxButton enumeration value that specifies the buttons to display.</param>
        /// <param name="icon">A System.Windows.MessageBoxImage value that specifies the icon to display.</param>
        /// <returns>A System.Windows.MessageBoxResult value that specifies which message box button is clicked by the user.</returns>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // Texts longer than 300 characters go to the long window, which shows a 250-character
            // preview plus "..." and a link to the rest. A 300-character text is shown whole, and
            // a 301-character one is cut to 250. The text must not be null, since its Length is
            // read first.
            Window messageBox;
            if (messageBoxText.Length > 300)
                messageBox = new CloudLongMessageBoxWindow(owner, messageBoxText, caption, button, icon);
            else
                messageBox = new CloudMessageBoxWindow(owner, messageBoxText, caption, button, icon);

            // ShowDialog blocks until the window closes, so Result is read only after a button
            // click, Enter or the close button has set it or left its default.
            messageBox.ShowDialog();
            // Both window types implement IStiCloudMessageBoxWindow, so the cast holds for either
            // branch.
            return ((IStiCloudMessageBoxWindow)messageBox).Result;
        }
        #endregion
    }
}
