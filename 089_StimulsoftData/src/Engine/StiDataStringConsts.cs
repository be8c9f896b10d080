/*
 * SQL keyword strings for sort-order and filter clauses.
 */
namespace Stimulsoft.Data.Engine
{
    public class StiDataStringConsts
    {
        public const string Desc = "DESC";
        public const string OrderBy = "ORDER BY";
        public const string Where = "WHERE";
    }
}
