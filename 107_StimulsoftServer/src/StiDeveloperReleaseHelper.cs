/*
 * Builds the list of developer releases from stored release records, correcting each record's
 * creation date to the date of the matching known build. GetBuilds combines a fixed list of
 * version/date pairs with builds fetched from StiDeveloperBuildsHelper. It keeps the result in
 * static fields for about a minute, and lockObject guards the expiry check. GetReleases reads the
 * stored records, patches their dates from those builds by version, and sorts them newest first.
 * GetLatestRelease takes the head of that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
    internal static class StiDeveloperReleaseHelper
    {
        /// <summary>
        /// Returns the release with the latest Created date after date correction, or null when
        /// there are no stored records.
        /// </summary>
        public static StiDeveloperRelease GetLatestRelease()
        {
            return GetReleases().FirstOrDefault();
        }

        /// <summary>
        /// Taken only around the expiry check and the cache read in GetBuilds.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Result of the last rebuild in GetBuilds; it is null before the first call and after
        /// expiry.
        /// </summary>
        private static List<StiDeveloperRelease> cachedBuilds;

        /// <summary>
        /// UTC time at which cachedBuilds was last filled; it is null until the first rebuild, so
        /// the expiry test is skipped on that call.
        /// </summary>
        private static DateTime? lastDate;

        /// <summary>
        /// Only stored records are returned. Builds whose version has no stored record are ignored,
        /// and a build can only replace the Created date of its record. The change is made on the
        /// fetched objects in memory; nothing here saves them back.
        /// </summary>
        public static List<StiDeveloperRelease> GetReleases()
        {
            var tableItems = StiDeveloperReleases.Table.FetchAll();
            var builds = GetBuilds();

            var hash = new Hashtable();
            // Indexes records by Version. If two records share a version, the later one takes the
            // slot, so only it gets its date corrected, although both are returned.
            tableItems.ForEach(r => hash[r.Version] = r);
            builds.ForEach(d =>
            {
                var r = hash[d.Version] as StiDeveloperRelease;
                // Dates are compared by calendar day, so a record is touched only when the day
                // differs; a record made later on the same day as its build keeps its own time of
                // day.
                if (r != null && !EqualsDates(r.Created, d.Created))
                {
                    r.Created = d.Created;
                }
            });
            return tableItems.OrderByDescending(r => r.Created).ToList();
        }

        /// <summary>
        /// True when both values fall on the same year, month and day; time of day and DateTimeKind
        /// are ignored.
        /// </summary>
        private static bool EqualsDates(DateTime d1, DateTime d2)
        {
            return d1.Year == d2.Year && d1.Month == d2.Month && d1.Day == d2.Day;
        }

        public static List<StiDeveloperRelease> GetBuilds()
        {
            lock (lockObject)
            {
                // The cache expires one minute after it was filled, and the next call after that
                // rebuilds it.
                if (lastDate != null && DateTime.UtcNow - lastDate.Value > TimeSpan.FromMinutes(1))
                {
                    cachedBuilds = null;
                }

                if (cachedBuilds != null)
                {
                    return cachedBuilds;
                }
            }

            // Fixed entries come first in the returned list, before any fetched builds.
            var builds = new List<StiDeveloperRelease>
                             {
                                 new StiDeveloperRelease("1.01", new DateTime(2004, 12, 14)),
                                 new StiDeveloperRelease("1.02", new DateTime(2005, 01, 03)),
                                 new StiDeveloperRelease("1.03", new DateTime(2005, 01, 13)),
                                 new StiDeveloperRelease("1.04", new DateTime(2005, 01, 19)),
                                 new StiDeveloperRelease("1.05", new DateTime(2005, 02, 01)),
                                 new StiDeveloperRelease("1.06", new DateTime(2005, 02, 11)),
                                 new StiDeveloperRelease("1.20", new DateTime(2005, 05, 23)),
                                 new StiDeveloperRelease("1.21", new DateTime(2005, 06, 08)),
                                 new StiDeveloperRelease("1.22", new DateTime(2005, 06, 20)),
                                 new StiDeveloperRelease("1.23", new DateTime(2005, 07, 12)),
                                 new StiDeveloperRelease("1.30", new DateTime(2005, 10, 10)),
                                 new StiDeveloperRelease("1.31", new DateTime(2005, 10, 19)),
                                 new StiDeveloperRelease("1.40", new DateTime(2005, 12, 09)),
                                 new StiDeveloperRelease("1.50", new DateTime(2006, 02, 07)),
                                 new StiDeveloperRelease("1.60", new DateTime(2006, 06, 13)),
                                 new StiDeveloperRelease("2006.4", new DateTime(2006, 10, 08)),
                                 new StiDeveloperRelease("2007.1", new DateTime(2007, 03, 29)),
                                 new StiDeveloperRelease("2007.2", new DateTime(2007, 09, 04)),
                                 new StiDeveloperRelease("2007.3", new DateTime(2007, 12, 11)),
                                 new StiDeveloperRelease("2008.1", new DateTime(2008, 03, 10)),
                                 new StiDeveloperRelease("2008.2", new DateTime(2008, 10, 06)),
                                 new StiDeveloperRelease("2009.1", new DateTime(2009, 04, 14)),
                                 new StiDeveloperRelease("2009.2", new DateTime(2009, 09, 07)),
                                 new StiDeveloperRelease("2009.3", new DateTime(2009, 12, 01)),
                                 new StiDeveloperRelease("2010.1", new DateTime(2010, 04, 29)),
                                 new StiDeveloperRelease("2010.2", new DateTime(2010, 10, 01)),
                                 new StiDeveloperRelease("2010.3", new DateTime(2010, 12, 01)),
                                 new StiDeveloperRelease("2011.1", new DateTime(2011, 04, 04)),
                                 new StiDeveloperRelease("2011.2", new DateTime(2011, 09, 19)),
                                 new StiDeveloperRelease("2011.3", new DateTime(2011, 12, 01)),
                                 new StiDeveloperRelease("2012.1", new DateTime(2012, 04, 03)),
                                 new StiDeveloperRelease("2012.2", new DateTime(2012, 09, 19)),
                                 new StiDeveloperRelease("2012.3", new DateTime(2012, 12, 03)),
                                 new StiDeveloperRelease("2013.1", new DateTime(2013, 04, 03)),
                                 new StiDeveloperRelease("2013.2", new DateTime(2013, 10, 01)),
                                 new StiDeveloperRelease("2013.3", new DateTime(2013, 12, 03)),
                                 new StiDeveloperRelease("2014.1", new DateTime(2014, 04, 14)),
                                 new StiDeveloperRelease("2014.2", new DateTime(2014, 10, 13)),
                                 new StiDeveloperRelease("2014.3", new DateTime(2014, 12, 01)),
                                 new StiDeveloperRelease("2015.1", new DateTime(2015, 04, 15)),
                                 new StiDeveloperRelease("2015.2", new DateTime(2015, 10, 01)),
                                 new StiDeveloperRelease("2015.3", new DateTime(2015, 12, 02)),
                                 new StiDeveloperRelease("2016.1", new DateTime(2016, 02, 19)),
                                 new StiDeveloperRelease("2016.2", new DateTime(2016, 09, 22)),
                                 new StiDeveloperRelease("2016.3", new DateTime(2016, 12, 08))
                             };

            // Appends each build from StiDeveloperBuildsHelper after the fixed entries, copying
            // its Date and Version.
            StiDeveloperBuildsHelper.FetchAll().All.ForEach(b => builds.Add(new StiDeveloperRelease { Created = b.Date, Version = b.Version }));
            builds.OrderBy(b => b.Created).ToList();

            // Stores the new list and stamps the fill time from which the one-minute expiry is
            // measured.
            cachedBuilds = builds;
            lastDate = DateTime.UtcNow;

            return builds;
        }
    }
}
