/*
 * Stores hot page requests per task in "Report-Hot-Page-Requests". DeleteAllExpired purges entries
 * older than one hour.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiReportHotPageRequests : StiTable<StiReportHotPageRequest>
    {
        static StiReportHotPageRequests table;
        public static StiReportHotPageRequests Table
        {
            get
            {
                return table ?? (table = new StiReportHotPageRequests());
            }
        }

        public override string Name {
            get {
                return "Report-Hot-Page-Requests";
            }
        }

        public List<StiReportHotPageRequest> FetchAll(string taskKey)
        {
            return PriviVel.SelectQuery(this).
                Where("TaskKey", taskKey).
                FetchAll<StiReportHotPageRequest>();
        }

        /// <summary>
        /// Does nothing when the table does not exist. The cutoff is computed in UTC, so at 12:00
        /// UTC the rows whose Created is before 11:00 are removed.
        /// </summary>
        public void DeleteAllExpired()
        {
            if (!TableExists())
                return;

            var time = DateTime.UtcNow.Subtract(TimeSpan.FromHours(1));
            PriviVel.DeleteQuery(this).Where("Created", Op.Less, time).Execute();
        }
    }
}
