/*
 * Holds a per-user notification with a title, message, type, optional progress and lock and
 * visibility flags, and compares notifications singly or as lists. The list Compare walks both
 * lists pairwise and passes each pair to the single-item Compare, which checks a fixed set of
 * fields. Both constructors stamp Created with UTC time and set Type and Visible to the values
 * named in their DefaultValue attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiNotification : Base.StiKeyObject
    {
        #region Properties
        [Base.Databases.StiTableIndex]
        public string UserKey { get; set; }
        public DateTime Created { get; set; }
        /// <summary>
        /// Gets or sets the type of notification.
        /// </summary>
        [DefaultValue(StiNotificationType.Information)]
        public StiNotificationType Type { get; set; }
        public Base.StiNotice Title { get; set; }
        public Base.StiNotice Message { get; set; }
        /// <summary>
        /// Gets or sets the progress percentage between 0 and 100.
        /// </summary>
        public float? Progress { get; set; } // Percents between 0 and 100
        [Base.Databases.StiTableIndex]
        public bool Locked { get; set; }
        [Base.Databases.StiTableIndex]
        [DefaultValue(true)]
        public bool Visible { get; set; }
        #endregion

        #region Methods.static
        public static bool Compare(List<StiNotification> notifications1, List<StiNotification> notifications2)
        {
            if (notifications1 == null || notifications2 == null)
            {
                // Two null lists count as equal, while exactly one null list makes them unequal.
                return notifications1 == null && notifications2 == null;
            }

            if (notifications1.Count != notifications2.Count)
                return false;

            // Items are matched by position, so the same notifications in a different order
            // compare as unequal.
            for (int index = 0; index < notifications1.Count; index++)
            {
                if (!Compare(notifications1[index], notifications2[index]))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool Compare(StiNotification notification1, StiNotification notification2)
        {
            // The same reference, including both being null, returns true at once.
            if (notification1 == notification2)
                return true;

            // Created goes through StiDateHelper rather than ==. Visible is not compared, so two
            // notifications that differ only in visibility compare as equal.
            return StiDateHelper.Compare(notification1.Created, notification2.Created)
                && notification1.Key == notification2.Key
                && Base.StiNotice.Compare(notification1.Message, notification2.Message)
                && Base.StiNotice.Compare(notification1.Title, notification2.Title)
                && notification1.Locked == notification2.Locked
                && notification1.Progress == notification2.Progress
                && notification1.Type == notification2.Type
                && notification1.UserKey == notification2.UserKey;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Wraps this instance in a new one-element list.
        /// </summary>
        public List<StiNotification> ToNotifications()
        {
            return new List<StiNotification> { this };
        }
        #endregion

        #region Constructor
        public StiNotification()
        {
            this.Created = DateTime.UtcNow;
            this.Type = StiNotificationType.Information;
            this.Visible = true;
        }

        /// <summary>
        /// Sets the key and owning user, then applies the same defaults as the parameterless
        /// constructor.
        /// </summary>
        public StiNotification(string key, string userKey)
        {
            this.Key = key;
            this.UserKey = userKey;
            this.Created = DateTime.UtcNow;
            this.Type = StiNotificationType.Information;
            this.Visible = true;
        }
        #endregion
    }
}
