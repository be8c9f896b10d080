using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Server.Controller
{
    /// <summary>
    /// The controller's icon in the notification area (a Windows Forms notify icon): its picture and balloon tips.
    /// </summary>
    public class NotifyIcon
    {
        #region enum BalloonIcon
        /// <summary>
        /// The balloon's symbol, in the order of Windows Forms' ToolTipIcon.
        /// </summary>
        public enum BalloonIcon
        {
            None,
            Info,
            Warning,
            Error
        }
        #endregion

        #region Fields
        private readonly System.Windows.Forms.NotifyIcon notifyIcon = new System.Windows.Forms.NotifyIcon { Visible = true };
        private ImageSource iconSource;
        #endregion

        #region Properties
        /// <summary>
        /// The icon's picture: an .ico file of the application's resources, named by its pack URI.
        /// </summary>
        public ImageSource IconSource
        {
            get
            {
                return iconSource;
            }
            set
            {
                iconSource = value;
                var uri = (value as BitmapImage)?.UriSource;
                if (uri == null) return;

                using (var stream = Application.GetResourceStream(uri).Stream)
                {
                    notifyIcon.Icon = new System.Drawing.Icon(stream);
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the icon is clicked.
        /// </summary>
        public event EventHandler Click
        {
            add { notifyIcon.Click += value; }
            remove { notifyIcon.Click -= value; }
        }
        #endregion

        #region Methods
        public void ShowBalloonTip(string title, string message, BalloonIcon icon)
        {
            notifyIcon.ShowBalloonTip(5000, title, message, (System.Windows.Forms.ToolTipIcon)icon);
        }
        #endregion
    }
}
