#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of all data sources: a named table of the dictionary with its columns,
    /// its parameters and, once connected, its rows.
    /// </summary>
    public abstract class StiDataSource : ICloneable, IStiName, IStiAlias, IStiInherited, IStiEnumerator, IStiJsonReportObject, IStiAppDataSource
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

        #region IStiAppDataSource
        public string GetName()
        {
            return Name;
        }

        IStiAppDictionary IStiAppDataSource.GetDictionary()
        {
            return Dictionary;
        }

        public IEnumerable<IStiAppDataColumn> FetchColumns()
        {
            return Columns.ToList();
        }

        DataTable IStiAppDataSource.GetDataTable(bool allowConnectToData)
        {
            // The designer connects its dictionary with the structure alone (Connect(false)): the rows are loaded here.
            if ((DataTable == null || isStructureOnly) && allowConnectToData)
                Connect(true, true);

            return GetDataTable();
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
            jObject.AddPropertyBool(nameof(ConnectOnStart), ConnectOnStart, true);
            jObject.AddPropertyJObject(nameof(Columns), StiJsonReportObjectHelper.Serialize.JObjectCollection(Columns, mode));
            jObject.AddPropertyJObject(nameof(Parameters), StiJsonReportObjectHelper.Serialize.JObjectCollection(Parameters, mode));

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

                    case nameof(ConnectOnStart):
                        this.ConnectOnStart = property.DeserializeBool();
                        break;

                    case nameof(Columns):
                        this.Columns.Clear();
                        this.Columns.AddRange(StiDictionaryJsonHelper.CreateItems<StiDataColumn>(property.Value as JObject, typeof(StiDataColumn)).ToArray());
                        break;

                    case nameof(Parameters):
                        this.Parameters.Clear();
                        this.Parameters.AddRange(StiDictionaryJsonHelper.CreateItems<StiDataParameter>(property.Value as JObject, typeof(StiDataParameter)).ToArray());
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a copy of the data source with copies of its columns and parameters. The copy holds no data.
        /// </summary>
        public virtual object Clone()
        {
            var dataSource = (StiDataSource)MemberwiseClone();

            dataSource.columns = new StiDataColumnsCollection(dataSource);
            foreach (StiDataColumn column in Columns)
                dataSource.columns.Add((StiDataColumn)column.Clone());

            dataSource.parameters = new StiDataParametersCollection(dataSource);
            foreach (StiDataParameter parameter in Parameters)
                dataSource.parameters.Add((StiDataParameter)parameter.Clone());

            dataSource.dataTable = null;
            dataSource.rows = null;
            dataSource.position = 0;

            return dataSource;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the dictionary in which this data source is registered.
        /// </summary>
        [Browsable(false)]
        public StiDictionary Dictionary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this data source is inherited from a master report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Inherited { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the report server registered this one from its own data (not saved with the report).
        /// </summary>
        [Browsable(false)]
        [StiNonSerialized]
        public bool IsCloud { get; set; }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the data source.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public virtual string Name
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
        /// Gets or sets the alias of the data source.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public virtual string Alias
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
        /// Gets or sets the key of the data source.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the data source is connected to its data when the report starts.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(true)]
        public bool ConnectOnStart { get; set; } = true;

        private StiDataColumnsCollection columns;
        /// <summary>
        /// Gets or sets the columns of the data source.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiDataColumnsCollection Columns
        {
            get
            {
                return columns;
            }
            set
            {
                columns = new StiDataColumnsCollection(this);
                if (value != null)
                    columns.AddRange(value);
            }
        }

        private StiDataParametersCollection parameters;
        /// <summary>
        /// Gets or sets the parameters of the data source.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiDataParametersCollection Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                parameters = new StiDataParametersCollection(this);
                if (value != null)
                    parameters.AddRange(value);
            }
        }

        private DataTable dataTable;
        private bool isStructureOnly;
        /// <summary>
        /// Gets or sets the table which holds the rows of the connected data source.
        /// </summary>
        [Browsable(false)]
        public DataTable DataTable
        {
            get
            {
                return dataTable;
            }
            set
            {
                dataTable = value;
                isStructureOnly = false;
                ResetRows();
            }
        }

        /// <summary>
        /// Gets a value indicating whether the data source is connected to its data.
        /// </summary>
        [Browsable(false)]
        public bool IsConnected => dataTable != null;
        #endregion

        #region Properties.Rows
        private DataRow[] rows;
        /// <summary>
        /// Gets the rows which the data source walks: all rows of its table, or the rows which SetRows gave.
        /// </summary>
        [Browsable(false)]
        public DataRow[] Rows
        {
            get
            {
                if (rows == null && dataTable != null)
                    rows = dataTable.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToArray();

                return rows ?? new DataRow[0];
            }
        }

        private int position;
        /// <summary>
        /// Gets or sets the index of the current row.
        /// </summary>
        [Browsable(false)]
        public virtual int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                IsBof = false;
                IsEof = false;
            }
        }

        /// <summary>
        /// Gets the count of rows.
        /// </summary>
        [Browsable(false)]
        public virtual int Count => Rows.Length;

        /// <summary>
        /// Gets or sets a value indicating whether the position moved before the first row.
        /// </summary>
        [Browsable(false)]
        public bool IsBof { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the position moved after the last row.
        /// </summary>
        [Browsable(false)]
        public bool IsEof { get; set; }

        /// <summary>
        /// Gets a value indicating whether the data source has no rows.
        /// </summary>
        [Browsable(false)]
        public bool IsEmpty => Count == 0;

        /// <summary>
        /// Gets the current row, or null when there is none.
        /// </summary>
        [Browsable(false)]
        public DataRow CurrentRow
        {
            get
            {
                var allRows = Rows;
                return position >= 0 && position < allRows.Length ? allRows[position] : null;
            }
        }

        /// <summary>
        /// Gets the value of the specified column in the current row.
        /// </summary>
        public object this[string columnName] => GetData(columnName);
        #endregion

        #region Methods.Enumerator
        public virtual void First()
        {
            Position = 0;
            IsBof = Count == 0;
            IsEof = Count == 0;
        }

        public virtual void Last()
        {
            Position = Math.Max(0, Count - 1);
            IsBof = Count == 0;
            IsEof = Count == 0;
        }

        public virtual void Next()
        {
            if (position + 1 >= Count)
            {
                position = Count;
                IsEof = true;
            }
            else
            {
                Position = position + 1;
            }
        }

        public virtual void Prior()
        {
            if (position - 1 < 0)
            {
                position = 0;
                IsBof = true;
            }
            else
            {
                Position = position - 1;
            }
        }

        /// <summary>
        /// Restricts the rows which the data source walks (for example to the detail rows of a master row).
        /// Null gives back all rows of the table.
        /// </summary>
        public void SetRows(DataRow[] rows)
        {
            this.rows = rows;
            position = 0;
        }

        protected void ResetRows()
        {
            rows = null;
            position = 0;
            IsBof = false;
            IsEof = false;
        }
        #endregion

        #region Methods.Data
        /// <summary>
        /// Returns the value of the specified column in the current row.
        /// </summary>
        public object GetData(string columnName)
        {
            return GetData(columnName, position);
        }

        /// <summary>
        /// Returns the value of the specified column in the row with the specified index.
        /// The column is looked up by its name, then by its name in the data.
        /// </summary>
        public virtual object GetData(string columnName, int index)
        {
            var allRows = Rows;
            if (index < 0 || index >= allRows.Length) return null;

            var column = Columns[columnName];
            if (column is StiCalcDataColumn calcColumn)
                return GetCalcValue(calcColumn, index);

            return GetData(allRows[index], column, columnName);
        }

        /// <summary>
        /// Returns the value of the specified column in the parent row which the current row refers to through the
        /// parent relations named in turn (Source.Relation….Column); without relations, in the current row. Null
        /// where a row has no parent row.
        /// </summary>
        public object GetParentData(IList<string> relationNames, string columnName)
        {
            if (relationNames == null || relationNames.Count == 0)
                return GetData(columnName);

            var dataSource = this;
            var row = CurrentRow;
            foreach (var relationName in relationNames)
            {
                var relation = dataSource.FindParentRelation(relationName);
                row = GetParentRow(relation, row);
                if (row == null) return null;
                dataSource = relation.ParentSource;
            }

            var column = dataSource.Columns[columnName];
            return column is StiCalcDataColumn
                ? dataSource.GetData(columnName, Array.IndexOf(dataSource.Rows, row))
                : GetData(row, column, columnName);
        }

        private static object GetData(DataRow row, StiDataColumn column, string columnName)
        {
            var nameInData = column != null ? column.NameInSource : columnName;

            if (!string.IsNullOrEmpty(nameInData) && row.Table.Columns.Contains(nameInData))
                return row[nameInData];

            if (row.Table.Columns.Contains(columnName))
                return row[columnName];

            return null;
        }

        /// <summary>
        /// Evaluates the expression of a calculated column with the row of the specified index as the current row.
        /// </summary>
        private object GetCalcValue(StiCalcDataColumn column, int index)
        {
            var savedPosition = position;
            position = index;
            try
            {
                return StiParser.ParseTextValue(Dictionary?.Report, new StiExpression("{" + column.Value + "}"));
            }
            finally
            {
                position = savedPosition;
            }
        }

        /// <summary>
        /// Returns the table with the data of the connected data source.
        /// </summary>
        public virtual DataTable GetDataTable()
        {
            return DataTable;
        }

        /// <summary>
        /// Returns the name of the category (the database or the registered data) which the data source belongs to.
        /// </summary>
        public virtual string GetCategoryName()
        {
            return GetDataAdapter()?.GetDataCategoryName(this) ?? string.Empty;
        }

        /// <summary>
        /// Returns the adapter type which connects the data source to its data.
        /// </summary>
        protected abstract Type GetDataAdapterType();

        /// <summary>
        /// Returns the adapter which connects the data source to its data.
        /// </summary>
        public StiDataAdapterService GetDataAdapter()
        {
            var type = GetDataAdapterType();
            return type == null ? null : StiDataAdapterService.Get(type);
        }
        #endregion

        #region Methods.Relations
        /// <summary>
        /// Returns the relations in which this data source is the child; with activeOnly only the active ones.
        /// </summary>
        public List<StiDataRelation> ParentRelationList(bool activeOnly)
        {
            return GetParentRelations().Cast<StiDataRelation>().Where(r => !activeOnly || r.Active).ToList();
        }

        /// <summary>
        /// Returns the relations in which this data source is the child.
        /// </summary>
        public StiDataRelationsCollection GetParentRelations()
        {
            var relations = new StiDataRelationsCollection(Dictionary);
            if (Dictionary == null) return relations;

            foreach (StiDataRelation relation in Dictionary.Relations)
            {
                if (relation.ChildSource == this)
                    relations.Add(relation);
            }
            return relations;
        }

        /// <summary>
        /// Returns the relations in which this data source is the parent.
        /// </summary>
        public StiDataRelationsCollection GetChildRelations()
        {
            var relations = new StiDataRelationsCollection(Dictionary);
            if (Dictionary == null) return relations;

            foreach (StiDataRelation relation in Dictionary.Relations)
            {
                if (relation.ParentSource == this)
                    relations.Add(relation);
            }
            return relations;
        }

        /// <summary>
        /// Returns the parent data source of the relation with the specified name (or name in source).
        /// </summary>
        public StiDataSource GetParentDataSource(string relationName)
        {
            return FindParentRelation(relationName)?.ParentSource;
        }

        /// <summary>
        /// Returns the parent data source of the relation with the specified name; of the relation with that name in
        /// source too with <paramref name="allowRelationNameInSource"/>.
        /// </summary>
        public StiDataSource GetParentDataSource(string relationName, bool allowRelationNameInSource)
        {
            return allowRelationNameInSource
                ? GetParentDataSource(relationName)
                : GetParentRelations().ToList().FirstOrDefault(r => r.Name == relationName)?.ParentSource;
        }

        /// <summary>
        /// Returns the data sources which are parents of this data source.
        /// </summary>
        public StiDataSourcesCollection GetParentDataSources()
        {
            var dataSources = new StiDataSourcesCollection(null);
            foreach (StiDataRelation relation in GetParentRelations())
            {
                if (relation.ParentSource != null && !dataSources.Contains(relation.ParentSource))
                    dataSources.Add(relation.ParentSource);
            }
            return dataSources;
        }

        /// <summary>
        /// Returns the data sources which are children of this data source.
        /// </summary>
        public StiDataSourcesCollection GetChildDataSources()
        {
            var dataSources = new StiDataSourcesCollection(null);
            foreach (StiDataRelation relation in GetChildRelations())
            {
                if (relation.ChildSource != null && !dataSources.Contains(relation.ChildSource))
                    dataSources.Add(relation.ChildSource);
            }
            return dataSources;
        }

        /// <summary>
        /// Returns the row of the parent data source which the current row refers to through the specified relation.
        /// </summary>
        public DataRow GetParentRow(string relationName)
        {
            return GetParentRow(FindParentRelation(relationName), CurrentRow);
        }

        private static DataRow GetParentRow(StiDataRelation relation, DataRow row)
        {
            if (relation?.ParentSource == null || row == null) return null;

            var parentTable = relation.ParentSource.DataTable;
            if (parentTable == null) return null;

            return parentTable.Rows.Cast<DataRow>()
                .FirstOrDefault(parentRow => parentRow.RowState != DataRowState.Deleted && relation.IsRelated(parentRow, row));
        }

        /// <summary>
        /// Returns the rows of the specified relation's child data source which refer to the current row.
        /// </summary>
        public DataRow[] GetChildRows(string relationName)
        {
            var relation = GetChildRelations().ToList()
                .FirstOrDefault(r => r.Name == relationName || r.NameInSource == relationName);

            var row = CurrentRow;
            if (relation?.ChildSource?.DataTable == null || row == null) return new DataRow[0];

            return relation.ChildSource.DataTable.Rows.Cast<DataRow>()
                .Where(childRow => childRow.RowState != DataRowState.Deleted && relation.IsRelated(row, childRow))
                .ToArray();
        }

        /// <summary>
        /// Restricts the rows of this (child) data source to the rows which refer to the current row of the
        /// parent data source of the specified relation. Without such a relation all rows are walked.
        /// </summary>
        public void SetDetails(string relationName)
        {
            var relation = FindParentRelation(relationName);
            var parentRow = relation?.ParentSource?.CurrentRow;
            if (relation == null || dataTable == null)
            {
                SetRows(null);
                return;
            }

            SetRows(parentRow == null
                ? new DataRow[0]
                : dataTable.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && relation.IsRelated(parentRow, r)).ToArray());
        }

        /// <summary>
        /// Gives back all rows of the table after SetDetails.
        /// </summary>
        public void ResetDetails()
        {
            SetRows(null);
        }

        private StiDataRelation FindParentRelation(string relationName)
        {
            return GetParentRelations().ToList()
                .FirstOrDefault(r => r.Name == relationName || r.NameInSource == relationName);
        }
        #endregion

        #region Methods.Connect
        /// <summary>
        /// Connects the data source to its data and loads the rows.
        /// </summary>
        public void Connect()
        {
            Connect(true);
        }

        /// <summary>
        /// Connects the data source to its data. Without loadData only the structure (an empty table) is taken.
        /// </summary>
        public virtual void Connect(bool loadData)
        {
            var adapter = GetDataAdapter();
            if (adapter == null || Dictionary == null) return;

            adapter.ConnectDataSourceToData(Dictionary, this, loadData);
            isStructureOnly = !loadData;
            ResetRows();
        }

        /// <summary>
        /// Connects the data source to its data, with connectToDatabases the dictionary's databases first.
        /// </summary>
        public void Connect(bool loadData, bool connectToDatabases)
        {
            if (connectToDatabases && Dictionary != null)
                Dictionary.Connect(loadData, new System.Collections.Generic.List<StiDataSource> { this });
            else
                Connect(loadData);
        }

        /// <summary>
        /// Disconnects the data source from its data.
        /// </summary>
        public virtual void Disconnect()
        {
            StiDataLeader.Disconnect(this);
        }

        /// <summary>
        /// Fills the columns of the data source from its connected table.
        /// </summary>
        public void SynchronizeColumns()
        {
            if (dataTable == null) return;

            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                var exists = Columns.ToList()
                    .Any(c => string.Equals(c.NameInSource, dataColumn.ColumnName, StringComparison.InvariantCultureIgnoreCase));

                if (!exists)
                    Columns.Add(new StiDataColumn(dataColumn.ColumnName, dataColumn.ColumnName, dataColumn.ColumnName, dataColumn.DataType));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the name of the data source as the dictionary shows it: its alias alone with <paramref name="onlyAlias"/>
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
        protected StiDataSource() : this(string.Empty, string.Empty)
        {
        }

        protected StiDataSource(string name, string alias) : this(name, alias, null)
        {
        }

        protected StiDataSource(string name, string alias, string key)
        {
            this.columns = new StiDataColumnsCollection(this);
            this.parameters = new StiDataParametersCollection(this);
            this.Name = name;
            this.Alias = alias;
            this.Key = key;
        }
        #endregion
    }
}
