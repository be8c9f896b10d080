#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes an MS SQL Server database, and the base class of the other SQL databases: a connection string
    /// for a connector of Stimulsoft.Base. A connected SQL database registers its open connection in the data
    /// store under its name.
    /// </summary>
    public class StiSqlDatabase : PriviVel
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(ConnectionString), ConnectionString);
            jObject.AddPropertyBool(nameof(PromptUserNameAndPassword), PromptUserNameAndPassword);
            jObject.AddPropertyEnum(nameof(ColumnTypeProcessing), ColumnTypeProcessing, StiColumnTypeProcessing.None);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ConnectionString):
                        this.ConnectionString = property.DeserializeString();
                        break;

                    case nameof(PromptUserNameAndPassword):
                        this.PromptUserNameAndPassword = property.DeserializeBool();
                        break;

                    case nameof(ColumnTypeProcessing):
                        this.ColumnTypeProcessing = property.DeserializeEnum<StiColumnTypeProcessing>();
                        break;
                }
            }
        }
        #endregion

        #region Properties
        private string connectionString = string.Empty;
        /// <summary>
        /// Gets or sets the connection string of the database.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user name and the password are requested from the user before connecting.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(false)]
        public bool PromptUserNameAndPassword { get; set; }

        /// <summary>
        /// Gets or sets how the types of the loaded columns are treated.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiColumnTypeProcessing.None)]
        public StiColumnTypeProcessing ColumnTypeProcessing { get; set; } = StiColumnTypeProcessing.None;

        [Browsable(false)]
        public override StiConnectionType ConnectionType => StiConnectionType.SQL;

        /// <summary>
        /// Gets the place of the database kind in the lists of connections: its connector's.
        /// </summary>
        [Browsable(false)]
        public override StiConnectionOrder ConnectionOrder => CreateConnector(string.Empty).ConnectionOrder;
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().SqlDatabaseEdit(this, dictionary, newDatabase);
        }

        public override System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> EditAsync(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().SqlDatabaseEditAsync(this, dictionary, newDatabase);
        }

        /// <summary>
        /// Returns the connector of the database for the specified connection string (the database's own when null):
        /// the MS SQL Server connector here, the connector of their own server in the derived databases.
        /// </summary>
        public virtual StiDataConnector CreateConnector(string connectionString = null)
        {
            return StiMsSqlConnector.Get(connectionString);
        }

        /// <summary>
        /// Returns the SQL connector of the database for the specified connection string (the database's own
        /// when null), or null when its connector is no SQL connector.
        /// </summary>
        public StiSqlDataConnector CreateSqlConnector(string connectionString = null)
        {
            return CreateConnector(connectionString ?? ConnectionString) as StiSqlDataConnector;
        }

        /// <summary>
        /// Returns the adapter of this database's data sources, which tests connections with the database's connector.
        /// </summary>
        public StiSqlAdapterService GetDataAdapter()
        {
            var adapter = (StiSqlAdapterService)Activator.CreateInstance(GetDataAdapterType());
            adapter.Database = this;
            return adapter;
        }

        /// <summary>
        /// Returns a new data source of this database for the specified table, view or query.
        /// </summary>
        public virtual StiSqlSource CreateDataSource(string nameInSource, string name)
        {
            return new StiSqlSource(nameInSource, name);
        }

        /// <summary>
        /// Returns the type of the adapter of this database's data sources.
        /// </summary>
        protected virtual Type GetDataAdapterType()
        {
            return typeof(StiSqlAdapterService);
        }

        /// <summary>
        /// Returns the name of the helper which builds connection strings of this database.
        /// </summary>
        public virtual string GetConnectionStringHelper()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the part of the connection string which gives the user name and the password.
        /// </summary>
        public virtual string MapUserNameAndPassword(string userName, string password)
        {
            var builder = new DbConnectionStringBuilder();
            builder["User ID"] = userName ?? string.Empty;
            builder["Password"] = password ?? string.Empty;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Opens a connection to the database and registers it in the data store of the dictionary under the name of the database.
        /// </summary>
        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            var connector = CreateSqlConnector();
            if (connector == null) return;

            var connection = connector.CreateConnection();
            connector.OpenConnection(connection);

            dictionary.DataStore.Remove(Name);
            dictionary.DataStore.Add(new StiData(Name, connection) { IsReportData = true });
        }

        /// <summary>
        /// Returns the tables, views and stored procedures of the database, read from its schema.
        /// </summary>
        public override PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            var info = new PriviVelInformation();

            var connector = CreateSqlConnector();
            var schema = connector?.RetrieveSchema(AllowException);
            if (schema == null) return info;

            info.Tables.AddRange(GetInformationTables(schema.Tables));
            info.Views.AddRange(GetInformationTables(schema.Views));
            info.StoredProcedures.AddRange(GetInformationTables(schema.StoredProcedures));
            return info;
        }

        /// <summary>
        /// Adds an SQL data source for each selected table and view (its query, or a select of all its columns) and
        /// each selected stored procedure, with the selected columns; a name taken in the dictionary gets a number.
        /// </summary>
        public override void ApplyDatabaseInformation(PriviVelInformation information, StiReport report, PriviVelInformation informationAll = null)
        {
            var connector = CreateSqlConnector();
            var allTables = informationAll == null ? new List<DataTable>() : informationAll.Tables.Concat(informationAll.Views).ToList();

            void Add(DataTable table, StiSqlSourceType type)
            {
                var name = table.TableName;
                for (var index = 1; report.Dictionary.DataSources.Contains(name); index++)
                    name = table.TableName + index;

                var query = (table.ExtendedProperties["Query"] ?? allTables.FirstOrDefault(t => t.TableName == table.TableName)?.ExtendedProperties["Query"]) as string;
                if (type == StiSqlSourceType.StoredProcedure)
                    query = query ?? table.TableName;
                else if (string.IsNullOrEmpty(query))
                    query = "select * from " + (connector == null ? table.TableName : string.Join(".", table.TableName.Split('.').Select(connector.GetDatabaseSpecificName)));

                var source = CreateDataSource(Name, name);
                source.Alias = name;
                source.SqlCommand = query;
                source.Type = type;
                foreach (DataColumn column in table.Columns)
                    source.Columns.Add(new StiDataColumn(column.ColumnName, column.DataType));

                report.Dictionary.DataSources.Add(source);
            }

            information.Tables.ForEach(t => Add(t, StiSqlSourceType.Table));
            information.Views.ForEach(t => Add(t, StiSqlSourceType.Table));
            information.StoredProcedures.ForEach(t => Add(t, StiSqlSourceType.StoredProcedure));
        }

        /// <summary>
        /// True where the database offers a builder of its connection string (the connection windows then show their
        /// build button); none of the databases here has one.
        /// </summary>
        public virtual bool CanEditConnectionString => false;

        /// <summary>
        /// Opens the builder of the connection string and returns the string it makes; without a builder the string
        /// stays as it is.
        /// </summary>
        public virtual string EditConnectionString(string connectionString)
        {
            return connectionString;
        }
        #endregion

        #region Constructors
        public StiSqlDatabase() : this(string.Empty, string.Empty)
        {
        }

        public StiSqlDatabase(string name, string connectionString) : this(name, name, connectionString)
        {
        }

        public StiSqlDatabase(string name, string alias, string connectionString) : this(name, alias, connectionString, false)
        {
        }

        public StiSqlDatabase(string name, string alias, string connectionString, bool promptUserNameAndPassword) : this(name, alias, connectionString, promptUserNameAndPassword, null)
        {
        }

        public StiSqlDatabase(string name, string alias, string connectionString, bool promptUserNameAndPassword, string key)
            : this(name, alias, connectionString, promptUserNameAndPassword, key, StiColumnTypeProcessing.None)
        {
        }

        public StiSqlDatabase(string name, string alias, string connectionString, bool promptUserNameAndPassword, string key, StiColumnTypeProcessing columnTypeProcessing)
            : base(name, alias, key)
        {
            this.ConnectionString = connectionString;
            this.PromptUserNameAndPassword = promptUserNameAndPassword;
            this.ColumnTypeProcessing = columnTypeProcessing;
        }
        #endregion
    }
}
