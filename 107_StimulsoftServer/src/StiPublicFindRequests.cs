/*
 * Stores report find requests in "Report-Find-Requests" and summarises how often each name was
 * requested.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiPublicFindRequests : StiTable<StiPublicFindRequest>
    {
        static StiPublicFindRequests table;
        public static StiPublicFindRequests Table
        {
            get
            {
                return table ?? (table = new StiPublicFindRequests());
            }
        }

        public override string Name {
            get {
                return "Report-Find-Requests";
            }
        }

        /// <summary>
        /// The database groups the rows by NAME and counts each group. The results are then sorted
        /// in memory by count descending, with ties broken by name. For example, rows "b", "a",
        /// "b", "c" give b 2, then a 1 and c 1.
        /// </summary>
        public List<StiPublicFindResult> FetchAll()
        {
            return (from r in
                PriviVel.SelectQuery(this).SelectField("NAME").
                              SelectFunction("COUNT(NAME)").GroupBy("NAME").
                              FetchTable().AsEnumerable().Select(r => new StiPublicFindResult {
                                  Name = r[0].ToString(),
                                  Amount = StiValueHelper.TryToLong(r[1])
                              })
                    orderby r.Amount descending, r.Name
                  select r).ToList();
        }
    }
}
