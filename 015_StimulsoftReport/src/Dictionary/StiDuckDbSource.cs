#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source of a DuckDB database.
    /// </summary>
    public class StiDuckDbSource : StiSqlSource
    {
        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiDuckDbAdapterService);
        }
        #endregion

        #region Constructors
        public StiDuckDbSource()
        {
        }

        public StiDuckDbSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiDuckDbSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiDuckDbSource(string nameInSource, string name, string alias, string sqlCommand) : base(nameInSource, name, alias, sqlCommand)
        {
        }
        #endregion
    }
}
