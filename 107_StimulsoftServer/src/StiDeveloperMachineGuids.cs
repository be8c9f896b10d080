/*
 * Looks up developer machine GUID records in the "Developer-Machine-Guids" table by GUID, by GUID
 * and user name, or by user name. Each lookup builds a select query through PriviVel with equality
 * filters.
 */
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server
{
    internal class StiDeveloperMachineGuids
    {
        private static TableClass table;
        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }

        internal class TableClass : StiTable<StiDeveloperMachineGuid>
        {
            public override string Name
            {
                get
                {
                    return "Developer-Machine-Guids";
                }
            }

            public virtual bool ExistsByGuidAndUserName(string guid, string userName)
            {
                // If either argument is blank, the method returns false before any query runs.
                if (string.IsNullOrWhiteSpace(guid) || string.IsNullOrWhiteSpace(userName))
                    return false;

                var q = PriviVel.SelectQuery(this, null);
                q.Where("Guid", guid);
                q.Where("UserName", userName);
                return q.Any();
            }

            public List<StiDeveloperMachineGuid> FetchAll(string guid)
            {
                var q = PriviVel.SelectQuery(this, null);
                q.Where("Guid", guid);
                return q.FetchAll<StiDeveloperMachineGuid>().ToList();
            }

            public List<StiDeveloperMachineGuid> FetchAllByUserName(string userName)
            {
                // A blank user name returns null rather than an empty list, so callers must check
                // for null.
                if (string.IsNullOrWhiteSpace(userName))
                    return null;

                // The user name is lowercased and trimmed before matching, so " Dev " is searched
                // as "dev".
                userName = userName.ToLowerInvariant().Trim();

                var q = PriviVel.SelectQuery(this, null);
                q.Where("UserName", userName);
                // Expands the user's rows into every row that shares one of their GUIDs through
                // FetchAll(guid), which can include rows of other user names. Null rows are
                // dropped.
                return q.FetchAll<StiDeveloperMachineGuid>().Select(c => c.Guid).SelectMany(g => FetchAll(g)).Where(g => g != null).ToList();
            }
        }
    }
}
