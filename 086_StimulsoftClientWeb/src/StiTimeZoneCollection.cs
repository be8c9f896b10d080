/*
 * Lists time zones as key/value Hashtables. The first entry has the key "localTimeZoneId" and
 * holds the server's local zone id. It is followed by one entry per zone from StiTimeZoneHelper,
 * in the order that helper returns them.
 */
using System;
using System.Collections;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web
{
    internal class StiTimeZoneCollection
    {
        #region Helper Methods
        /// <summary>
        /// The arguments come value first, then key. Callers pass the display name or id first and
        /// the key second.
        /// </summary>
        static Hashtable Item(string value, string key)
        {
            Hashtable item = new Hashtable();
            item["key"] = key;
            item["value"] = value;

            return item;
        }
        #endregion

        #region GetItems
        public static ArrayList GetItems()
        {
            ArrayList itemsList = new ArrayList();
            itemsList.Add(Item(TimeZoneInfo.Local.Id, "localTimeZoneId"));
            
            foreach (TimeZoneInfo timeZone in StiTimeZoneHelper.GetSystemTimeZones())
            {
                itemsList.Add(Item(timeZone.DisplayName, timeZone.Id));
            }

            return itemsList;
        }
        #endregion
    }
}
