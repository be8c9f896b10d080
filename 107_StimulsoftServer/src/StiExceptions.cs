using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The exceptions that the server's log writes down, one row each.
    /// </summary>
    internal class StiExceptions : StiTable<StiException>
    {
        static StiExceptions table;
        public static StiExceptions Table => table ?? (table = new StiExceptions());

        public override string Name => "Exceptions";

        /// <summary>
        /// A page of the rows, newest first (or in the order of the named column).
        /// </summary>
        public System.Collections.Generic.List<StiException> FetchAll(int? index, int? count, string orderBy)
        {
            return PriviVel.SelectQuery(this).OrderByDesc(orderBy ?? StiNameH.Created).Limit(index, count).FetchAll<StiException>();
        }

        /// <summary>
        /// A page of the rows created after the time (all rows when it is null), newest first.
        /// </summary>
        public System.Collections.Generic.List<StiException> FetchAll(int? index, int? count, System.DateTime? createdAfter)
        {
            var query = PriviVel.SelectQuery(this);
            if (createdAfter != null)
                query = query.Where(StiNameH.Created, Op.Greater, createdAfter.Value);

            return query.OrderByDesc(StiNameH.Created).Limit(index, count).FetchAll<StiException>();
        }
    }
}
