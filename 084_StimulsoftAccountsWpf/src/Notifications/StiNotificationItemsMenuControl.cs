/*
 * Shows the account's stored notifications as a paged list of Notification controls, five per
 * page, with Prev and Next buttons, a range caption, a delete button on each item and a delete-all
 * menu item. NotificationsFromFile holds the full list loaded through StiAccountHelper.
 * BuildRangeNotifications clears the panel, takes the slice starting at rangeStart through
 * GetRangeNotifications, builds a control for each item, and then refreshes the caption and
 * buttons in CheckState. Items shown on a page are marked as seen and the list is written back to
 * the file. Changes to the list raise NotificationsChanged so a host can refresh its badge, while
 * account events toggle a progress indicator and trigger a reload.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.Notifications
{
    [DesignTimeVisible(false)]
    public partial class StiNotificationItemsMenuControl : UserControl, IStiNotificationsControl
    {
        #region Fields
        /// <summary>
        /// Zero-based index of the first notification on the current page; Prev and Next move it by
        /// rangeCount, and deleting the last item on a page can pull it back to an earlier
        /// position.
        /// </summary>
        int rangeStart = 0;
        /// <summary>
        /// Page size: at most this many notifications are built into the panel at once.
        /// </summary>
        int rangeCount = 5;

        /// <summary>
        /// Window handle used as the owner when the update dialog is shown modally.
        /// </summary>
        IntPtr intPtrOwner;

        /// <summary>
        /// Total number of notifications, refreshed from the list count on every page build; null
        /// leaves the range caption empty and disables Next.
        /// </summary>
        int? notificationCount = 0;

        List<StiAccountNotification> notificationsFromFile;
        #endregion

        #region Methods events
        /// <summary>
        /// Raised with a null sender when the list is replaced, an item is deleted or shown items
        /// are marked as seen.
        /// </summary>
        internal event EventHandler NotificationsChanged;
        public void InvokeNotificationsChanged()
        {
            NotificationsChanged?.Invoke(null, null);
        }

        public event EventHandler ProcessClose;
        public void InvokeProcessClose()
        {
            ProcessClose?.Invoke(null, null);
        }


        /// <summary>
        /// Raised from the NotificationCount setter with the new count passed as the sender
        /// argument.
        /// </summary>
        public event EventHandler NotificationCountChanged;
        public void InvokeNotificationCountChanged()
        {
            NotificationCountChanged?.Invoke(notificationCount, null);
        }

        /// <summary>
        /// Setting this raises NotificationCountChanged on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public int? NotificationCount
        {
            get
            {
                return notificationCount;
            }
            set
            {
                notificationCount = value;
                InvokeNotificationCountChanged();
            }
        }

        /// <summary>
        /// Full list backing all pages; assigning it raises NotificationsChanged but does not
        /// rebuild the panel, so callers follow with BuildRangeNotifications.
        /// </summary>
        public List<StiAccountNotification> NotificationsFromFile
        {
            get
            {
                return notificationsFromFile;
            }
            set
            {
                notificationsFromFile = value;
                InvokeNotificationsChanged();
            }
        }
        #endregion

        public StiNotificationItemsMenuControl(IntPtr intPtrOwner)
        {
            this.InitializeComponent();

            // Subscribes to the shared current account, so the progress indicator and the reload
            // follow every request and load that account raises.
            StiAccountSettings.CurrentAccount.NotificationsRequest += new EventHandler(CurrentAccount_NotificationsRequest);
            StiAccountSettings.CurrentAccount.NotificationsLoaded += new EventHandler(CurrentAccount_NotificationsLoaded);
            this.intPtrOwner = intPtrOwner;
        }

        internal void Localize()
        {
            menuItemDeleteAll.Header = StiLocalization.Get("Cloud", "ButtonDeleteAll");
            textBlockNoNotifications.Text = StiLocalization.Get("Cloud", "TextNoNotifications");

            buttonPrev.Content = StiLocalization.Get("A_WebViewer", "ButtonPrev");
            buttonNext.Content = StiLocalization.Get("A_WebViewer", "ButtonNext");

            // Rebuilds the current page so item captions and date texts pick up the new language.
            BuildRangeNotifications();
        }

        /// <summary>
        /// Builds one Notification control for an item, keeping the item in Tag so click handlers
        /// can find it; IsNew is read before BuildRangeNotifications marks the item as shown, so a
        /// new item still appears as new on the render that first displays it.
        /// </summary>
        Notification GetNotification(StiAccountNotification notification)
        {
            var control = new Notification
            {
                Tag = notification,
                Title = notification.Title.ToString(),
                Message = notification.Message.ToString(),
                DateContent = GetNotificationDate(notification.Created),
                Icon = StiControlsWpfImages.ToBitmapImage(GetImageSource(notification.Title.Ident)),
                IsNew = !notification.IsShown,
            };
            // Added first, so an action click raises ProcessClose before the renew or update
            // handler added below runs.
            control.ActionClick += NotificationControl_ActionClick;

            // Only the three subscription-expiry messages get a Renew action and a release update
            // gets an update action; other messages get no ActionText here.
            if (notification.Message.Ident == StiNoticeIdent.SubscriptionExpired ||
                notification.Message.Ident == StiNoticeIdent.SubscriptionReaches30Days ||
                notification.Message.Ident == StiNoticeIdent.SubscriptionExpires1Hour)
            {
                control.ActionText = StiLocalization.Get("Cloud", "ButtonRenew");
                control.ActionClick += Renew_ActionClick;
            }
            else if (notification.Message.Ident == StiNoticeIdent.ReleaseUpdate)
            {
                // A non-empty build version is appended after a space; a null or empty one leaves
                // just the localized label.
                string version = string.IsNullOrEmpty(notification.BuildVersion) ? "" : " " + notification.BuildVersion;
                control.ActionText = $"{StiLocalization.Get("Permissions", "SystemUpdate")}{version}";
                control.ActionClick += Update_ActionClick;
            }

            control.DeleteButtonClick += NotificationControl_DeleteButtonClick;

            return control;
        }

        /// <summary>
        /// Chooses the icon by the title's ident; unlisted idents fall back to the information
        /// icon.
        /// </summary>
        StiScaleImage GetImageSource(StiNoticeIdent ident)
        {
            switch (ident)
            {
                case StiNoticeIdent.DataTransfered:
                    return StiAccountImages.NotificationsSmall.ActionComplete();

                case StiNoticeIdent.SubscriptionCanceled:
                    return StiControlsWpfImages.Actions.Information();

                case StiNoticeIdent.SubscriptionExpiresSoon:
                    return StiControlsWpfImages.Actions.Warning();
            }

            return StiControlsWpfImages.Actions.Information();
        }

        /// <summary>
        /// Returns the current page slice, or null when no list is loaded; it also refreshes
        /// NotificationCount, which fires NotificationCountChanged.
        /// </summary>
        List<StiAccountNotification> GetRangeNotifications()
        {
            if (NotificationsFromFile == null) return null;
            this.NotificationCount = NotificationsFromFile.Count;

            var rangeNotifications = new List<StiAccountNotification>();
            // The end is clamped to the count: with 12 items, rangeStart 10 and rangeCount 5, end
            // is 12, so indices 10 and 11 are taken.
            int? end = rangeStart + rangeCount > notificationCount ? notificationCount : rangeStart + rangeCount;

            // A negative start yields an empty page rather than indexing before the list.
            if (rangeStart >= 0)
            {
                for (int index = rangeStart; index < end; index++)
                {
                    rangeNotifications.Add(this.NotificationsFromFile[index]);
                }
            }

            return rangeNotifications;
        }

        /// <summary>
        /// Reloads the full list from the file, which raises NotificationsChanged, and then
        /// rebuilds the current page.
        /// </summary>
        public void BuildNotifications()
        {
            NotificationsFromFile = StiAccountHelper.LoadNotificationsFromFile();
            BuildRangeNotifications();
        }

        internal void BuildRangeNotifications()
        {
            // The panel is cleared even when no list is loaded, so CheckState then shows the
            // no-notifications text.
            panelNotifications.Children.Clear();
            var rangeNotificationsHistory = GetRangeNotifications();

            if (rangeNotificationsHistory != null)
            {
                bool needInvoke = false;
                foreach (var rangeNotificationHistory in rangeNotificationsHistory)
                {
                    var notification = GetNotification(rangeNotificationHistory);
                    panelNotifications.Children.Add(notification);

                    // Marking happens after the control is built; the file is saved once after the
                    // loop, and only if at least one item changed.
                    if (!rangeNotificationHistory.IsShown)
                    {
                        rangeNotificationHistory.IsShown = true;
                        needInvoke = true;
                    }
                }

                if (needInvoke)
                {
                    StiAccountHelper.SaveNotificationsToFile(NotificationsFromFile);
                    // Lets the host refresh its badge after seen flags change.
                    InvokeNotificationsChanged();
                }
            }

            CheckState();
        }

        void CheckState()
        {
            // The caption gives first, last and total, one-based: rangeStart 10 with 12 items
            // passes 11, 12 and 12 to the localized TextFromTo format.
            textBlockNofM.Text = notificationCount.HasValue
                ? string.Format(StiLocalization.Get("Cloud", "TextFromTo"), rangeStart + 1, Math.Min(rangeStart + rangeCount, (int)notificationCount), notificationCount)
                : string.Empty;

            buttonPrev.IsEnabled = rangeStart > 0;
            // With a null count the comparison is false, so Next is disabled.
            buttonNext.IsEnabled = rangeStart + rangeCount < notificationCount;

            // Exactly one of the list area and the empty-state text is visible, decided by whether
            // the page built any controls.
            rootPanel.Visibility = panelNotifications.Children.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            textBlockNoNotifications.Visibility = panelNotifications.Children.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Turns a creation time into relative text by comparing it with DateTime.Now: under a
        /// minute, whole minutes within the first hour, whole hours on the same day, yesterday, or
        /// a short date.
        /// </summary>
        string GetNotificationDate(DateTime date)
        {
            var difference = DateTime.Now - date;
            // A creation time in the future also lands here, since its TotalMinutes is negative.
            if (difference.TotalMinutes < 1)
            {
                return StiLocalization.Get("Cloud", "TimeMinutesAgoLessOne");
            }

            if ((difference.Days == 0) && (difference.Hours == 0) && (difference.Minutes > 0))
            {
                // One to five minutes use dedicated keys; 6 to 59 use TimeMinutesAgoN with the
                // minute count as the first argument.
                switch (difference.Minutes)
                {
                    case 1:
                        return $"{string.Format(StiLocalization.Get("Cloud", "TimeMinutesAgoOne"), date)}";

                    case 2:
                        return $"{string.Format(StiLocalization.Get("Cloud", "TimeMinutesAgoTwo"), date)}";

                    case 3:
                        return $"{string.Format(StiLocalization.Get("Cloud", "TimeMinutesAgoThree"), date)}";

                    case 4:
                        return $"{string.Format(StiLocalization.Get("Cloud", "TimeMinutesAgoFour"), date)}";

                    case 5:
                        return $"{string.Format(StiLocalization.Get("Cloud", "TimeMinutesAgoFive"), date)}";
                    

                    default:
                        return $"{string.Format(StiLocalization.Get("Cloud", "TimeMinutesAgoN"), difference.Minutes, date.ToLocalTime())}";
                }
            }

            if ((difference.Days == 0) && (difference.Hours > 0))
            {
                // Compares the age in hours with the current local hour to decide whether the item
                // is from today: at 09:30, 3 hours ago gives 3 < 9 and the three-hours text, while
                // 10 hours ago gives 10 >= 9 and the yesterday text.
                if (difference.Hours < DateTime.UtcNow.ToLocalTime().Hour)
                {
                    switch (difference.Hours)
                    {
                        case 1:
                            return $"{string.Format(StiLocalization.Get("Cloud", "TimeHoursAgoOne"), date)}";

                        case 2:
                            return $"{string.Format(StiLocalization.Get("Cloud", "TimeHoursAgoTwo"), date)}";

                        case 3:
                            return $"{string.Format(StiLocalization.Get("Cloud", "TimeHoursAgoThree"), date)}";

                        case 4:
                            return $"{string.Format(StiLocalization.Get("Cloud", "TimeHoursAgoFour"), date)}";

                        case 5:
                            return $"{string.Format(StiLocalization.Get("Cloud", "TimeHoursAgoFive"), date)}";

                        // Six or more hours that still fall within today show TimeToday with the
                        // local time.
                        default:
                            return $"{string.Format(StiLocalization.Get("Cloud", "TimeToday"), date.ToLocalTime())}";
                    }
                }
                else
                {
                    return $"{string.Format(StiLocalization.Get("Cloud", "TimeYesterday"), date.ToLocalTime())}";
                }
            }

            if (difference.Days > 0)
            {
                // One full day shows the yesterday text; two or more days show the date in the
                // culture's short date pattern.
                if (difference.Days == 1)
                {
                    return $"{string.Format(StiLocalization.Get("Cloud", "TimeYesterday"), date.ToLocalTime())}";
                }
                else
                {
                    return date.ToString("d");
                }
            }

            return date.ToString("d");
        }

        void CurrentAccount_NotificationsRequest(object sender, EventArgs e)
        {
            progress.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the progress indicator, reloads the list from the file and refreshes the caption
        /// and buttons.
        /// </summary>
        void CurrentAccount_NotificationsLoaded(object sender, EventArgs e)
        {
            progress.Visibility = Visibility.Collapsed;

            BuildNotifications();
            CheckState();
        }

        /// <summary>
        /// Opens the notification's renew address, or a fixed store page chosen by the interface
        /// language when it has none; exceptions from starting the process are caught and ignored.
        /// </summary>
        void Renew_ActionClick(object sender, EventArgs e)
        {
            try
            {
                var control = sender as Notification;
                var notification = (control.Tag as StiAccountNotification);
                if (string.IsNullOrEmpty(notification.ActionRenewUrl))
                {
                    var language = StiLocalization.IsRussian ? "ru" : "en";
                    Process.Start($"https://www.store.example/{language}/online-store");
                }
                else
                {
                    Process.Start(notification.ActionRenewUrl);
                }
            }
            catch
            {

            }
        }

        void Update_ActionClick(object sender, EventArgs e)
        {
            var updateForm = new StiUpdateWindow();
            // Shown modally, with the owner handle passed in at construction.
            updateForm.ShowDialog(intPtrOwner);
        }

        /// <summary>
        /// Asks the host to close the menu whenever any notification action is clicked.
        /// </summary>
        void NotificationControl_ActionClick(object sender, EventArgs e)
        {
            InvokeProcessClose();
        }

        /// <summary>
        /// Removes the clicked item, saves the list, rebuilds the page and notifies the host.
        /// </summary>
        void NotificationControl_DeleteButtonClick(object sender, EventArgs e)
        {
            var control = sender as Notification;
            var notification = control.Tag as StiAccountNotification;

            this.NotificationsFromFile.Remove(notification);
            StiAccountHelper.SaveNotificationsToFile(NotificationsFromFile);

            // If the deleted item was the only one on the last page, step back: with 11 items and
            // rangeStart 10, deleting leaves 10, so rangeStart becomes Math.Max(0, 10 - 5) = 5.
            if (rangeStart == NotificationsFromFile.Count)
            {
                rangeStart = Math.Max(0, NotificationsFromFile.Count - rangeCount);
            }

            BuildRangeNotifications();

            InvokeNotificationsChanged();
        }

        /// <summary>
        /// Enabled only when rangeStart is above zero; moves one page back.
        /// </summary>
        void ButtonPrevClick(object sender, RoutedEventArgs e)
        {
            rangeStart -= rangeCount;
            BuildRangeNotifications();
        }

        /// <summary>
        /// Enabled only while items remain past the current page.
        /// </summary>
        void ButtonNextClick(object sender, RoutedEventArgs e)
        {
            rangeStart += rangeCount;
            BuildRangeNotifications();
        }

        /// <summary>
        /// Replaces the list with an empty one, which raises NotificationsChanged, saves it and
        /// returns to the first page.
        /// </summary>
        void MenuItemRemoveAllClick(object sender, RoutedEventArgs e)
        {
            this.NotificationsFromFile = new List<StiAccountNotification>();
            StiAccountHelper.SaveNotificationsToFile(NotificationsFromFile);
            rangeStart = 0;
            BuildRangeNotifications();
            CheckState();
        }

        /// <summary>
        /// A one-pixel border when shown, none otherwise.
        /// </summary>
        public void ShowBorder(bool show)
        {
            rootBorder.BorderThickness = new Thickness(show ? 1 : 0);
        }
    }
}
