// Stand-in: the result of a GraphQL query of a web service (GraphQL), a cloud service that is not reached here. The designer's data editors
// name it and edit its settings (kept as keys of its connection string); it is not registered among the
// databases, and reading its data refuses.
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Data.Connectors;

namespace Stimulsoft.Report.Dictionary
{
    public class StiGraphQLDatabase : StiNoSqlDatabase
    {
        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.Rest;

        [Browsable(false)]
        public string EndPoint
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "EndPoint");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "EndPoint", value);
        }

        [Browsable(false)]
        public string Query
        {
            get => StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Query");
            set => ConnectionString = StiConnectionStringHelper.SetConnectionStringKey(ConnectionString, "Query", value);
        }
        #endregion

        #region Methods
        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiGraphQLConnector(connectionString ?? ConnectionString);
        }

        /// <summary>
        /// Returns the headers of the query as the connection string keeps them.
        /// </summary>
        public string GetHeadersPacked()
        {
            return StiConnectionStringHelper.GetConnectionStringKey(ConnectionString, "Headers");
        }

        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("GraphQL is not reached.");
        }

        public override StiNoSqlSource CreateDataSource(string nameInSource, string name)
        {
            throw new NotSupportedException("GraphQL is not reached.");
        }

        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            throw new NotSupportedException("GraphQL is not reached.");
        }
        #endregion
    }
}
