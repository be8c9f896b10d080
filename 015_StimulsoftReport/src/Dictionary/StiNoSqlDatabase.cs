#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the NoSQL and REST databases: a connection string for a NoSQL connector of
    /// Stimulsoft.Base, whose collections its data sources (StiNoSqlSource) read.
    /// </summary>
    public abstract class StiNoSqlDatabase : PriviVel
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(ConnectionString), ConnectionString);
            jObject.AddPropertyBool(nameof(PromptUserNameAndPassword), PromptUserNameAndPassword);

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

        [Browsable(false)]
        public override StiConnectionType ConnectionType => StiConnectionType.NoSQL;
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().NoSqlDatabaseEdit(this, dictionary, newDatabase);
        }

        public override Task<DialogResult> EditAsync(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().NoSqlDatabaseEditAsync(this, dictionary, newDatabase);
        }

        /// <summary>
        /// Returns the connector of the database for the specified connection string.
        /// </summary>
        public abstract StiDataConnector CreateConnector(string connectionString = null);

        /// <summary>
        /// Returns the NoSQL connector of the database for the specified connection string (the database's own when null).
        /// </summary>
        public StiNoSqlDataConnector CreateNoSqlConnector(string connectionString = null)
        {
            return CreateConnector(connectionString ?? ConnectionString) as StiNoSqlDataConnector;
        }

        /// <summary>
        /// Returns the adapter of this database's data sources, which also tests connections.
        /// </summary>
        public StiNoSqlAdapterService GetDataAdapter()
        {
            return (StiNoSqlAdapterService)StiDataAdapterService.Get(GetDataAdapterType());
        }

        /// <summary>
        /// Returns the type of the adapter of this database's data sources.
        /// </summary>
        protected abstract Type GetDataAdapterType();

        /// <summary>
        /// Returns a new data source of this database for the specified collection.
        /// </summary>
        public abstract StiNoSqlSource CreateDataSource(string nameInSource, string name);

        /// <summary>
        /// Registers the database in the data store of the dictionary; its data sources read the collections themselves.
        /// </summary>
        public override void RegData(StiDictionary dictionary, bool loadData)
        {
            dictionary.DataStore.Remove(Name);
            dictionary.DataStore.Add(new StiData(Name, this) { IsReportData = true });
        }

        /// <summary>
        /// Returns the collections of the database with their columns.
        /// </summary>
        public override PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            var info = new PriviVelInformation();

            var schema = CreateNoSqlConnector()?.RetrieveSchema(AllowException);
            if (schema == null) return info;

            info.Tables.AddRange(GetDatabaseInformationTables(schema));
            return info;
        }

        /// <summary>
        /// Adds a data source for each selected collection (its command names the collection), with the selected columns;
        /// a name taken in the dictionary gets a number.
        /// </summary>
        public override void ApplyDatabaseInformation(PriviVelInformation information, StiReport report, PriviVelInformation informationAll = null)
        {
            foreach (var table in information.Tables)
            {
                var name = table.TableName;
                for (var index = 1; report.Dictionary.DataSources.Contains(name); index++)
                    name = table.TableName + index;

                var source = CreateDataSource(Name, name);
                source.Alias = name;
                source.SqlCommand = table.TableName;
                foreach (DataColumn column in table.Columns)
                    source.Columns.Add(new StiDataColumn(column.ColumnName, column.DataType));

                report.Dictionary.DataSources.Add(source);
            }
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
        protected StiNoSqlDatabase() : this(string.Empty, string.Empty)
        {
        }

        protected StiNoSqlDatabase(string name, string connectionString) : base(name, name)
        {
            this.ConnectionString = connectionString;
        }
        #endregion
    }
}
