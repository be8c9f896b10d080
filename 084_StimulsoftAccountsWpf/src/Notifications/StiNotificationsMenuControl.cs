/*
 * Puts a bell button with a count badge in the menu, hosting a StiNotificationItemsMenuControl as
 * its drop-down. The badge is refreshed from the item control's NotificationsChanged event.
 * Current-account events reload the list from the file and show or hide the whole control by
 * sign-in state. They rebuild the visible page only while the drop-down is open, and opening it
 * also rebuilds the page.
 */
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Accounts.Wpf.Images;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    [DesignTimeVisible(false)]
    public partial class StiNotificationsMenuControl : UserControl, IStiNotificationMenuControl
    {
        #region Properties
        /// <summary>
        /// Drop-down content, created in the constructor and given the owner window handle.
        /// </summary>
        StiNotificationItemsMenuControl notificationControl;
        #endregion

        public StiNotificationsMenuControl(IntPtr intPtr)
        {
            this.InitializeComponent();
            this.notificationControl = new StiNotificationItemsMenuControl(intPtr);

            buttonNotification.DropDownContent = this.notificationControl;
            buttonNotification.Opened += ButtonNotification_Opened;

            StiAccountSettings.CurrentAccount.UserInfoChanged += new EventHandler(CurrentAccount_UserInfoChanged);
            StiAccountSettings.CurrentAccount.NotificationsLoaded += new EventHandler(CurrentAccount_NotificationsLoaded);
            StiAccountSettings.CurrentAccount.NotificationsChanged += new EventHandler(CurrentAccount_NotificationsChanged);
            // Any change to the item control's list flows back here to update the badge.
            notificationControl.NotificationsChanged += new EventHandler(NotificationControl_NotificationsChanged);

            StiControlsWpfImages.InitImage(StiAccountImages.Notifications.BellBlack(), this.imageBell);
        }

        public void Localize()
        {
            this.notificationControl?.Localize();
        }

        /// <summary>
        /// The badge shows the total number of stored notifications and is hidden entirely at zero.
        /// </summary>
        internal void CheckState(List<StiAccountNotification> notifications)
        {
            var count = notifications.Count();
            textNotification.Text = count.ToString();

            ellipseNotifications.Visibility = count > 0 ? Visibility.Visible : Visibility.Collapsed;
            textNotification.Visibility = count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// White bell in WpfV2 mode, black otherwise, so the icon fits the theme.
        /// </summary>
        public void CheckThemeState()
        {
            if (StiAccountData.IsWpfV2Mode)
            {
                StiControlsWpfImages.InitImage(StiAccountImages.Notifications.BellWhite(), this.imageBell);
            }
            else
            {
                StiControlsWpfImages.InitImage(StiAccountImages.Notifications.BellBlack(), this.imageBell);
            }
        }

        void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            // Hidden while no user is signed in.
            this.Visibility = StiAccountSettings.CurrentAccount.User != null ? Visibility.Visible : Visibility.Collapsed;
        }

        void NotificationControl_NotificationsChanged(object sender, EventArgs e)
        {
            CheckState(notificationControl.NotificationsFromFile);
        }

        /// <summary>
        /// Reloading sets NotificationsFromFile, which raises NotificationsChanged and updates the
        /// badge through NotificationControl_NotificationsChanged.
        /// </summary>
        void CurrentAccount_NotificationsLoaded(object sender, EventArgs e)
        {
            notificationControl.BuildNotifications();
            this.notificationControl.NotificationsFromFile = StiAccountHelper.LoadNotificationsFromFile();

            // IsChecked is nullable; the page is rebuilt only while the drop-down is open, because
            // opening it rebuilds anyway.
            if (this.buttonNotification.IsChecked == true)
            {
                notificationControl.BuildRangeNotifications();
            }
        }

        void CurrentAccount_NotificationsChanged(object sender, EventArgs e)
        {
            this.notificationControl.NotificationsFromFile = StiAccountHelper.LoadNotificationsFromFile();

            if (this.buttonNotification.IsChecked == true)
            {
                notificationControl.BuildRangeNotifications();
            }
        }

        /// <summary>
        /// Rebuilds the page each time the drop-down opens, which also marks the displayed items as
        /// seen.
        /// </summary>
        private void ButtonNotification_Opened(object sender, RoutedEventArgs e)
        {
            notificationControl.BuildRangeNotifications();
        }
    }
}
