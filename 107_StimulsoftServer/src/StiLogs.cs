using System;
using System.Collections.Generic;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The log elements that the server writes to its log table, in the order they came.
    /// </summary>
    internal class StiLogs : StiTable<StiLogElement>, IStiAutoIncField
    {
        static StiLogs table;
        public static StiLogs Table => table ?? (table = new StiLogs());

        public override string Name => "Logs";

        /// <summary>
        /// The latest elements, the newest first.
        /// </summary>
        public List<StiLogElement> FetchAll(int count)
        {
            return PriviVel.SelectQuery(this).OrderByDescAutoInc().Limit(0, count).FetchAll<StiLogElement>();
        }

        /// <summary>
        /// Deletes the elements older than a month.
        /// </summary>
        public void CleanUp()
        {
            PriviVel.DeleteQuery(this).Where("Created", Op.Less, DateTime.UtcNow.AddDays(-30)).Execute();
        }
    }
}
