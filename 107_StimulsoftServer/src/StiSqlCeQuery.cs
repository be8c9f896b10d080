/*
 * Reuses StiMsSqlQuery unchanged; StiSqlCeDatabase.GetQuery creates it for every query type.
 */
namespace Stimulsoft.Server
{
    #region Class StiSqlCeQuery
    internal class StiSqlCeQuery : StiMsSqlQuery
    {
        public StiSqlCeQuery(PriviVel database, StiDataQueryType type) : base(database, type)
        {
        }
    }
    #endregion
}
