#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source of an OData service: NameInSource is the name of the database, the command is the
    /// entity set or the query (relative to the root address of the service).
    /// </summary>
    public class StiODataSource : StiSqlSource
    {
        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiODataAdapterService);
        }
        #endregion

        #region Constructors
        public StiODataSource()
        {
        }

        public StiODataSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiODataSource(string nameInSource, string name, string alias, string sqlCommand) : base(nameInSource, name, alias, sqlCommand)
        {
        }
        #endregion
    }
}
