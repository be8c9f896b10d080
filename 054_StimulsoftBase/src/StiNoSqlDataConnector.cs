using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The base of the connectors of NoSQL and REST data: a connection holds named collections (tables), each read
    /// whole into a DataTable. By default the data comes from the provider class of a data adapter assembly
    /// (NameAssembly, TypeProvider), found by name and called late-bound, whose collections are lists of JSON
    /// documents; connectors that read their data themselves override GetTableNames and GetDataTable.
    /// </summary>
    public abstract class StiNoSqlDataConnector : StiDataConnector
    {
        #region Fields
        private StiDataConnectorAssemblyHelper assemblyHelper;
        #endregion

        #region Properties
        /// <summary>
        /// File name of the data adapter assembly that holds the provider, for example "Stimulsoft.Data.MongoDB.dll".
        /// </summary>
        public string NameAssembly { get; protected set; }

        /// <summary>
        /// Full name of the provider class; it takes the connection string in its constructor.
        /// </summary>
        public string TypeProvider { get; protected set; }

        public override StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;

        public override bool IsAvailable => AssemblyHelper.FindType(TypeProvider) != null;

        protected StiDataConnectorAssemblyHelper AssemblyHelper => assemblyHelper ?? (assemblyHelper = new StiDataConnectorAssemblyHelper(this, NameAssembly));
        #endregion

        #region Methods
        public override void ResetSettings()
        {
            AssemblyHelper.Reset();
        }

        /// <summary>
        /// Returns the names of the collections (tables) of the connection.
        /// </summary>
        public virtual List<string> GetTableNames()
        {
            return CreateProvider().GetTableNames();
        }

        /// <summary>
        /// Returns all rows of the collection, named after it: the provider's JSON documents become the rows,
        /// their nested objects and arrays related tables of the same data set.
        /// </summary>
        public virtual DataTable GetDataTable(string collectionName)
        {
            List<string> items = CreateProvider().GetTableJsonData(collectionName, null, null);

            var dataSet = StiJsonToDataSetConverterV3.GetDataSet("[" + string.Join(",", items) + "]");
            var table = dataSet?.Tables["root"] ?? new DataTable();
            table.TableName = collectionName;
            return table;
        }

        /// <summary>
        /// Returns the columns of the collection as its rows give them; none when there is no such collection.
        /// </summary>
        public List<StiDataColumnSchema> GetColumns(string collectionName)
        {
            var table = GetDataTable(collectionName);
            return table == null ? new List<StiDataColumnSchema>() : new StiDataTableSchema(table).Columns;
        }

        /// <summary>
        /// Returns the collections with their columns; null on a failure unless allowException is set.
        /// </summary>
        public StiDataSchema RetrieveSchema(bool allowException = false)
        {
            try
            {
                var schema = new StiDataSchema(ConnectionIdent);
                schema.Tables.AddRange(GetTableNames().Select(name => new StiDataTableSchema(GetDataTable(name))));
                return schema;
            }
            catch
            {
                if (allowException) throw;
                return null;
            }
        }

        /// <summary>
        /// Lists the collections; a failure comes back as a wrong result with its message.
        /// </summary>
        public StiTestConnectionResult TestConnection()
        {
            try
            {
                GetTableNames();
                return StiTestConnectionResult.MakeFine();
            }
            catch (Exception exception)
            {
                return StiTestConnectionResult.MakeWrong(exception.Message);
            }
        }

        private dynamic CreateProvider()
        {
            return AssemblyHelper.CreateObject(TypeProvider, ConnectionString);
        }
        #endregion

        #region Constructors
        protected StiNoSqlDataConnector(string connectionString = null) : base(connectionString)
        {
        }
        #endregion
    }
}
