using System.Text;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The query generator of MySQL and MariaDB: names in back quotes, a row limit as LIMIT at the end.
    /// </summary>
    internal class StiMySqlQuery : StiQuery
    {
        #region Methods
        protected override StringBuilder GenTopSql(StringBuilder sb)
        {
            return sb;
        }

        protected override StringBuilder GenLimitSql(StringBuilder sb)
        {
            if (this.limitIndex != null && this.limitCount != null)
                return sb.AppendFormat("LIMIT {0}, {1} ", this.limitIndex, this.limitCount);

            if (this.top != null)
                return sb.AppendFormat("LIMIT {0} ", this.top);

            return sb;
        }
        #endregion

        #region Methods.Override
        protected override string GetQueryColumnName(string column)
        {
            return $"`{column}`";
        }

        protected internal override string GetQueryTableName()
        {
            return $"`{this.table.Name}`";
        }

        protected internal override string GetQueryTableName(IStiTable table)
        {
            return $"`{table.Name}`";
        }

        protected override string GetQueryParameter(string parameter)
        {
            return $"`{parameter}`";
        }
        #endregion

        public StiMySqlQuery(PriviVel database, StiDataQueryType type)
            : base(database, type)
        {
        }
    }
}
