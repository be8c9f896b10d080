using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The base of the metadata providers: a provider holds the connection of one kind of database,
    /// opens and closes it, runs SQL on it and reads the database objects, their relations and
    /// fields. What a dialect can read through SQL its syntax provider reads first; what it cannot
    /// comes from here.
    /// </summary>
    public abstract class BaseMetadataProvider : StiService
    {
        #region Fields
        /// <summary>
        /// The connection the provider works on (a typed property of each provider reads it).
        /// </summary>
        protected object internalConnection;

        private readonly List<object> internalConnectionObjects = new List<object>();
        #endregion

        #region Properties
        public override string ServiceCategory => "QueryBuilder";

        public override Type ServiceType => typeof(BaseMetadataProvider);

        /// <summary>
        /// Whether the connection is open; setting it opens or closes the connection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsConnected
        {
            get
            {
                return false;
            }
            set
            {
                if (value) Connect();
                else Disconnect();
            }
        }

        /// <summary>
        /// Whether the provider can make its own connection object (CreateAndBindInternalConnectionObj).
        /// </summary>
        [Browsable(false)]
        public virtual bool IsCanCreateInternalConnection => false;

        /// <summary>
        /// Whether SQL can be run through the provider.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsCanExecSQL => true;
        #endregion

        #region Methods.Connection
        public void Connect()
        {
            if (!IsConnected)
                DoConnect();
        }

        public void Disconnect()
        {
            if (IsConnected)
                DoDisconnect();
        }

        protected virtual void DoConnect()
        {
        }

        protected virtual void DoDisconnect()
        {
        }

        /// <summary>
        /// Throws when the provider has no connection object.
        /// </summary>
        protected virtual void CheckConnectionSet()
        {
            if (internalConnection == null)
                throw new Exception(string.Format(StiLocalization.Get("QueryBuilder", "NoConnectionObject"), "Connection"));
        }

        /// <summary>
        /// Makes the provider's own connection object; providers that can make one override it.
        /// </summary>
        public virtual void CreateAndBindInternalConnectionObj()
        {
            FreeInternalConnectionObjects();
        }

        /// <summary>
        /// Registers an object that the provider made for itself, so that it is disposed with the provider.
        /// </summary>
        protected void AddInternalConnectionObject(object obj)
        {
            internalConnectionObjects.Add(obj);
        }

        private void FreeInternalConnectionObjects()
        {
            foreach (var obj in internalConnectionObjects)
            {
                if (obj == internalConnection)
                    internalConnection = null;
                (obj as IDisposable)?.Dispose();
            }
            internalConnectionObjects.Clear();
        }
        #endregion

        #region Methods.SQL
        /// <summary>
        /// Runs a query and returns its reader (the caller closes it); schemaOnly reads the columns alone.
        /// </summary>
        public IDataReader ExecSQL(string sql, bool schemaOnly)
        {
            return PrepareSQLDatasetInternal(sql, schemaOnly);
        }

        /// <summary>
        /// Runs a statement that returns no rows.
        /// </summary>
        public void ExecSQL(string sql)
        {
            ExecSQLInternal(sql);
        }

        protected virtual IDataReader PrepareSQLDatasetInternal(string sql, bool schemaOnly)
        {
            throw new NotSupportedException();
        }

        protected virtual void ExecSQLInternal(string sql)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs the query of the query builder and shows its rows in the grid.
        /// </summary>
        public virtual DataSet ViewQuery(IDbConnection connection, QueryBuilder queryBuilder, DataGridView dataGridView)
        {
            return null;
        }
        #endregion

        #region Methods.Metadata
        /// <summary>
        /// Reads the tables and views; a provider that knows how overrides it.
        /// </summary>
        public virtual void LoadMetadataObjects(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
        }

        /// <summary>
        /// Reads the foreign keys; a provider that knows how overrides it.
        /// </summary>
        public virtual void LoadMetadataRelations(BaseSyntaxProvider ASyntaxProvider, MetadataFilter AMetadataFilter, MetadataContainer AMetadataContainer, SQLQualifiedName ADatabase)
        {
        }

        public virtual void GetDatabaseList(BaseSyntaxProvider ASyntaxProvider, SQLQualifiedNameList ADatabaseList)
        {
        }

        /// <summary>
        /// The database the connection works in, or null when the provider does not know it.
        /// </summary>
        public virtual SQLQualifiedName GetDefaultDatabaseName(BaseSyntaxProvider ASyntaxProvider)
        {
            return null;
        }

        public virtual void GetDefaultSchemaNames(BaseSyntaxProvider ASyntaxProvider, SQLIdentifiersCollection ADefaultSchemaNames)
        {
        }

        /// <summary>
        /// Reads the fields of a table or view from the columns of its field query.
        /// </summary>
        public virtual void LoadFields(MetadataObject AObject)
        {
            var sql = AObject.GetFieldsSQL();
            if (!string.IsNullOrEmpty(sql))
                LoadFieldsForQuery(AObject.SyntaxProvider, sql, AObject.Fields);
            AObject.Fields.Loaded = true;
        }

        /// <summary>
        /// Adds to the list the columns that the query returns, read without its rows.
        /// </summary>
        public virtual void LoadFieldsForQuery(BaseSyntaxProvider ASyntaxProvider, string AQuery, MetadataFieldList AFieldList)
        {
            using (var reader = ExecSQL(AQuery, true))
            {
                var schema = reader.GetSchemaTable();
                AFieldList.BeginUpdate();
                try
                {
                    if (schema != null)
                    {
                        foreach (DataRow row in schema.Rows)
                            AFieldList.AddField(row);
                    }
                    AFieldList.Loaded = true;
                }
                finally
                {
                    AFieldList.EndUpdate();
                }
            }
        }
        #endregion

        protected BaseMetadataProvider()
            : this(null)
        {
        }

        protected BaseMetadataProvider(IDbConnection connection)
        {
            internalConnection = connection;
        }
    }
}
