#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of all databases (connections) of the dictionary. A connected database
    /// registers its data (or its open connection) in the data store of the dictionary under its name,
    /// where the adapters of its data sources find it.
    /// </summary>
    public abstract class PriviVel : IStiName, IStiAlias, IStiInherited, ICloneable, IStiJsonReportObject, IStiAppConnection
    {
        #region IStiAppCell
        string IStiAppCell.GetKey()
        {
            return Key = StiKeyHelper.GetOrGeneratedKey(Key);
        }

        void IStiAppCell.SetKey(string key)
        {
            Key = key;
        }
        #endregion

        #region IStiAppConnection
        string IStiAppConnection.GetName()
        {
            return Name;
        }

        IEnumerable<IStiAppDataSource> IStiAppConnection.FetchSiblingDataSources(IStiAppDictionary dictionary)
        {
            var reportDictionary = dictionary as StiDictionary;
            if (reportDictionary == null) return new IStiAppDataSource[0];

            return reportDictionary.DataSources.ToList()
                .Where(d => string.Equals(d.GetCategoryName(), Name, StringComparison.InvariantCultureIgnoreCase))
                .Cast<IStiAppDataSource>()
                .ToList();
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", GetType().Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Alias), Alias);
            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        this.Name = property.DeserializeString();
                        break;

                    case nameof(Alias):
                        this.Alias = property.DeserializeString();
                        break;

                    case nameof(Key):
                        this.Key = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public virtual object Clone()
        {
            var database = (PriviVel)MemberwiseClone();
            database.Dictionary = null;
            return database;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the dictionary in which this database is registered.
        /// </summary>
        [Browsable(false)]
        public StiDictionary Dictionary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this database is inherited from a master report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Inherited { get; set; }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value ?? string.Empty;
            }
        }

        private string alias = string.Empty;
        /// <summary>
        /// Gets or sets the alias of the database.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the key of the database.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether reading the database's information throws on a failure
        /// (otherwise the information comes back empty).
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool AllowException { get; set; }

        /// <summary>
        /// Gets the name of the database kind.
        /// </summary>
        [Browsable(false)]
        public virtual string ServiceName => GetType().Name;

        /// <summary>
        /// Gets the kind of connection of the database.
        /// </summary>
        [Browsable(false)]
        public abstract StiConnectionType ConnectionType { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the designer offers the database kind for a new connection.
        /// </summary>
        [Browsable(false)]
        public bool ServiceEnabled { get; set; } = true;

        /// <summary>
        /// Gets the place of the database kind in the lists of connections (lower first); the base has none.
        /// </summary>
        [Browsable(false)]
        public virtual StiConnectionOrder ConnectionOrder => StiConnectionOrder.Unknown;
        #endregion

        #region Methods
        /// <summary>
        /// Registers the data of the database in the data store of the dictionary.
        /// </summary>
        public abstract void RegData(StiDictionary dictionary, bool loadData);

        /// <summary>
        /// Opens the designer's dialog of the connection (through StiDataEditorsHelper). A database with no dialog
        /// of its own is left as it is and answers Cancel.
        /// </summary>
        public virtual System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Opens the designer's dialog of the connection; the base opens the dialog of Edit.
        /// </summary>
        public virtual System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> EditAsync(StiDictionary dictionary, bool newDatabase)
        {
            return System.Threading.Tasks.Task.FromResult(Edit(dictionary, newDatabase));
        }

        /// <summary>
        /// Connects the database: registers its data in the data store of the dictionary.
        /// </summary>
        public void Connect(StiDictionary dictionary, bool loadData)
        {
            RegData(dictionary, loadData);
        }

        /// <summary>
        /// Returns what the database holds. The base answers with an empty information.
        /// </summary>
        public virtual PriviVelInformation GetDatabaseInformation(StiReport report)
        {
            return new PriviVelInformation();
        }

        /// <summary>
        /// Turns the tables of a schema into empty tables with their columns.
        /// </summary>
        protected List<DataTable> GetDatabaseInformationTables(StiDataSchema schema)
        {
            return GetInformationTables(schema?.Tables);
        }

        protected static List<DataTable> GetInformationTables(List<StiDataTableSchema> tables)
        {
            var result = new List<DataTable>();
            if (tables == null) return result;

            foreach (var tableSchema in tables)
            {
                var table = new DataTable(tableSchema.Name);
                if (!string.IsNullOrEmpty(tableSchema.Query))
                    table.ExtendedProperties["Query"] = tableSchema.Query;

                foreach (var columnSchema in tableSchema.Columns)
                {
                    if (!table.Columns.Contains(columnSchema.Name))
                        table.Columns.Add(new DataColumn(columnSchema.Name, columnSchema.Type ?? typeof(object)));
                }

                var primaryKey = tableSchema.Columns.Where(c => c.PrimaryKey).Select(c => table.Columns[c.Name]).Distinct().ToArray();
                if (primaryKey.Length > 0)
                    table.PrimaryKey = primaryKey;

                result.Add(table);
            }
            return result;
        }

        /// <summary>
        /// Adds to the dictionary of the report the data sources of the tables, views and stored procedures which were
        /// selected from the database's information (see GetDatabaseInformation), each with the selected columns.
        /// informationAll, when given, holds the selected objects with their queries. Databases whose data registers
        /// itself have no objects to select, and add none.
        /// </summary>
        public virtual void ApplyDatabaseInformation(PriviVelInformation information, StiReport report, PriviVelInformation informationAll = null)
        {
        }

        /// <summary>
        /// Returns the name of the database as the dictionary shows it: its alias alone with <paramref name="onlyAlias"/>
        /// (when it has one), else as ToString().
        /// </summary>
        public string ToString(bool onlyAlias)
        {
            return onlyAlias && !string.IsNullOrEmpty(Alias) ? Alias : ToString();
        }

        public override string ToString()
        {
            return Name == Alias || string.IsNullOrEmpty(Alias) ? Name : $"{Name} [{Alias}]";
        }
        #endregion

        #region Constructors
        protected PriviVel() : this(string.Empty, string.Empty)
        {
        }

        protected PriviVel(string name, string alias) : this(name, alias, null)
        {
        }

        protected PriviVel(string name, string alias, string key)
        {
            this.Name = name;
            this.Alias = alias;
            this.Key = key;
        }
        #endregion
    }
}
