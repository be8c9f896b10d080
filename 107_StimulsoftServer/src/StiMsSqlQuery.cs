/*
 * Supplies the SQL Server wording for the shared query builder. Table, column and parameter names
 * are wrapped in square brackets, row counts use TOP, paging uses OFFSET/FETCH, and a binary
 * column can be extended with +.
 */
using System.Text;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server
{
    internal class StiMsSqlQuery : StiQuery
    {
        #region Methods
        public override StiQuery SetConcat(string name, byte[] content, bool addParameter = true)
        {
            this.set = $"{name} = {name} + @{name}";
            if (addParameter)
                this.Parameters.Add(new StiParameter(name, content));

            return this;
        }

        protected override StringBuilder GenTopSql(StringBuilder sb)
        {
            if (this.top != null)
            {
                sb.AppendFormat("TOP {0} ", this.top);
            }
            return sb;
        }

        protected override StringBuilder GenLimitSql(StringBuilder sb)
        {
            // Paging is emitted only when both values are set. An index of 20 and a count of 10
            // give "OFFSET 20 ROWS FETCH NEXT 10 ROWS ONLY".
            if (this.limitIndex != null && this.limitCount != null)
            {
                sb = sb.AppendFormat("OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY ", this.limitIndex, this.limitCount);
            }
            return sb;
        }
        #endregion

        #region Methods.Override
        protected override string GetQueryColumnName(string column)
        {
            return $"[{column}]";
        }

        protected internal override string GetQueryTableName()
        {
            return $"[{this.table.Name}]";
        }

        protected internal override string GetQueryTableName(IStiTable table)
        {
            return $"[{table.Name}]";
        }

        protected override string GetQueryParameter(string parameter)
        {
            return $"[{parameter}]";
        }
        #endregion

        #region Ctor

        public StiMsSqlQuery(PriviVel database, StiDataQueryType type)
            : base(database, type)
        {
        }
        #endregion
    }
}
