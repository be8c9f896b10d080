/*
 * Stores per-user notifications in "User-Notifications". Counts and listings only include rows
 * with Visible = 1, and listings are sorted by the auto-increment column descending. Locked
 * protects a row from DeleteAllNotLockedAndVisible until ResetAllLocked turns stale locked rows
 * into unlocked errors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiNotifications : StiTable<StiNotification>, IStiAutoIncField
    {
        static StiNotifications table;
        public static StiNotifications Table
        {
            get
            {
                return table ?? (table = new StiNotifications());
            }
        }

        public override string Name {
            get {
                return "User-Notifications";
            }
        }

        /// <summary>
        /// A notification that is not found is only built in memory; it is not stored until the
        /// caller saves it.
        /// </summary>
        internal StiNotification GetOrCreate(string notificationKey, string userKey)
        {
            var notification = Get(notificationKey);

            if (notification == null)
                notification = new StiNotification(notificationKey, userKey);

            return notification;
        }

        /// <summary>
        /// Deletes every row of the user, including hidden and locked ones.
        /// </summary>
        public void DeleteAll(string userKey)
        {
            PriviVel.DeleteQuery(this).Where("UserKey", userKey).Execute();
        }

        public void DeleteAllNotLockedAndVisible(string userKey)
        {
            PriviVel.DeleteQuery(this).Where("UserKey", userKey).Where("Locked", 0).Where("Visible", 1).Execute();
        }

        public long Count(string userKey)
        {
            return PriviVel.SelectQuery(this).Where("UserKey", userKey).Where("Visible", 1).Count();
        }

        /// <summary>
        /// Each locked, visible notification whose age since Created exceeds
        /// LockedNotificationLifeTime is unlocked, set to Error and saved one row at a time. For
        /// example, with a ten-minute lifetime, a notification created 15 minutes ago is reset and
        /// one created 5 minutes ago is kept.
        /// </summary>
        public void ResetAllLocked()
        {
            var notifications = PriviVel.SelectQuery(this)
                .Where("Locked", 1)
                .Where("Visible", 1)
                .FetchAll<StiNotification>();

            foreach (var notification in notifications)
            {
                if (DateTime.UtcNow - notification.Created > StiServerConfig.System.LockedNotificationLifeTime)
                {
                    notification.Locked = false;
                    notification.Type = StiNotificationType.Error;
                    Save(notification);
                }
            }
        }

        /// <summary>
        /// A negative index or count is raised to 0, so index -3 with count 10 reads the first 10
        /// rows.
        /// </summary>
        public List<StiNotification> FetchAll(string userKey, int index, int count)
        {
            index = Math.Max(0, index);
            count = Math.Max(0, count);

            return PriviVel.SelectQuery(this).Where("UserKey", userKey).Where("Visible", 1).OrderByDescAutoInc().Limit(index, count).FetchAll<StiNotification>();
        }

        public List<StiNotification> FetchAllNotLocked(string userKey)
        {
            return PriviVel.SelectQuery(this).
                Where("UserKey", userKey).
                Where("Locked", 0).
                Where("Visible", 1).
                FetchAll<StiNotification>();
        }

        public List<StiNotification> FetchAll(string userKey)
        {
            return PriviVel.SelectQuery(this).Where("UserKey", userKey).Where("Visible", 1).OrderByDescAutoInc().FetchAll<StiNotification>();
        }
    }
}
