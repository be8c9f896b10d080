#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a column of a data source or of a business object.
    /// </summary>
    [TypeConverter(typeof(StiDataColumnConverter))]
    public class StiDataColumn : IStiName, IStiAlias, IStiInherited, ICloneable, IStiJsonReportObject, IStiAppDataColumn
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

        #region IStiAppDataColumn
        string IStiAppDataCell.GetName()
        {
            return Name;
        }

        string IStiAppDataColumn.GetNameInSource()
        {
            return NameInSource;
        }

        Type IStiAppDataColumn.GetDataType()
        {
            return Type;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", GetType().Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(NameInSource), NameInSource);
            jObject.AddPropertyStringNullOrEmpty(nameof(Alias), Alias);
            jObject.AddPropertyStringNullOrEmpty(nameof(Type), StiDictionaryJsonHelper.GetTypeName(Type));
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
                        this.name = property.DeserializeString();
                        break;

                    case nameof(NameInSource):
                        this.nameInSource = property.DeserializeString();
                        break;

                    case nameof(Alias):
                        this.alias = property.DeserializeString();
                        break;

                    case nameof(Type):
                        this.Type = StiDictionaryJsonHelper.GetType(property.DeserializeString());
                        break;

                    case nameof(Key):
                        this.Key = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a copy of the column. The copy belongs to no data source.
        /// </summary>
        public virtual object Clone()
        {
            var column = (StiDataColumn)MemberwiseClone();
            column.DataSource = null;
            column.BusinessObject = null;
            return column;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether this column is inherited from a master report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Inherited { get; set; }

        /// <summary>
        /// Gets or sets the data source which owns this column.
        /// </summary>
        [Browsable(false)]
        public StiDataSource DataSource { get; set; }

        /// <summary>
        /// Gets or sets the business object which owns this column.
        /// </summary>
        [Browsable(false)]
        public StiBusinessObject BusinessObject { get; set; }

        private string name = string.Empty;
        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [StiOrder(StiDictionaryPropertyOrder.StiDataColumnName)]
        [DefaultValue("")]
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private string nameInSource = string.Empty;
        /// <summary>
        /// Gets or sets the name of the column in the data (the DataTable column name).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [StiOrder(StiDictionaryPropertyOrder.StiDataColumnNameInSource)]
        [DefaultValue("")]
        public virtual string NameInSource
        {
            get
            {
                return nameInSource;
            }
            set
            {
                nameInSource = value;
            }
        }

        private string alias = string.Empty;
        /// <summary>
        /// Gets or sets the alias of the column.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [StiOrder(StiDictionaryPropertyOrder.StiDataColumnAlias)]
        [DefaultValue("")]
        public virtual string Alias
        {
            get
            {
                return alias;
            }
            set
            {
                alias = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the column is the primary key of its data source.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(false)]
        public bool PrimaryKey { get; set; }

        private Type type = typeof(object);
        /// <summary>
        /// Gets or sets the type of the column values.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [StiOrder(StiDictionaryPropertyOrder.StiDataColumnType)]
        public virtual Type Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value ?? typeof(object);
            }
        }

        /// <summary>
        /// Gets or sets the key of the column.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }

        /// <summary>
        /// Gets the full name of the column: the name of its data source or business object and the column name.
        /// </summary>
        [Browsable(false)]
        public string FullName
        {
            get
            {
                if (DataSource != null)
                    return $"{DataSource.Name}.{Name}";

                if (BusinessObject != null)
                    return $"{BusinessObject.GetFullName()}.{Name}";

                return Name;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the business object whose column the path names ("BusinessObject.Column",
        /// "BusinessObject.ChildObject.Column"), or null.
        /// </summary>
        public static StiBusinessObject GetBusinessObjectFromDataColumn(StiDictionary dictionary, string columnName)
        {
            if (dictionary == null || string.IsNullOrWhiteSpace(columnName)) return null;

            var parts = columnName.Split('.');
            if (parts.Length < 2) return null;

            var businessObject = dictionary.BusinessObjects[parts[0]];
            for (var index = 1; businessObject != null && index < parts.Length - 1; index++)
                businessObject = businessObject.BusinessObjects[parts[index]];

            return businessObject?.Columns[parts[parts.Length - 1]] != null ? businessObject : null;
        }

        /// <summary>
        /// Returns the value of the current row of a column given by its path ("DataSource.Column" or
        /// "DataSource.ParentRelation.Column"); the dialogs providers read their bindings with it.
        /// </summary>
        public static object GetDataFromDataColumn(StiDictionary dictionary, string column)
        {
            var cols = column.Split('.');
            var ds = dictionary.DataSources[cols[0]];
            for (var index = 1; ds != null && index < cols.Length - 1; index++)
                ds = ds.GetParentDataSource(cols[index]);

            return cols.Length > 1 ? ds?[cols[cols.Length - 1]] : null;
        }

        /// <summary>
        /// Returns the values of a column given by its path ("DataSource.Column" or "DataSource.ParentRelation.Column"),
        /// one a row of the data source that the path begins with (at most maxRows of them where it is not negative);
        /// empty where the path names no data source. The data source is left on its first row.
        /// </summary>
        public static System.Collections.Generic.List<object> GetDataListFromDataColumn(StiDictionary dictionary, string column, int maxRows = -1)
        {
            var values = new System.Collections.Generic.List<object>();
            var dataSource = dictionary?.DataSources[column?.Split('.')[0] ?? string.Empty];
            if (dataSource == null)
                return values;

            for (dataSource.First(); !dataSource.IsEof && (maxRows < 0 || values.Count < maxRows); dataSource.Next())
                values.Add(GetDataFromDataColumn(dictionary, column));

            dataSource.First();
            return values;
        }

        /// <summary>
        /// Returns the values of a column given by its path in all rows of its data source; the dialogs providers fill
        /// their lists with it.
        /// </summary>
        public static object[] GetDatasFromDataColumn(StiDictionary dictionary, string column)
        {
            return GetDataListFromDataColumn(dictionary, column).ToArray();
        }

        /// <summary>
        /// Returns the data source of a column given by its path ("DataSource.Column" or
        /// "DataSource.ParentRelation.Column"): the data source which the last part of the path belongs to.
        /// </summary>
        public static StiDataSource GetDataSourceFromDataColumn(StiDictionary dictionary, string column)
        {
            if (dictionary == null || string.IsNullOrWhiteSpace(column)) return null;

            var parts = column.Split('.');

            // Data source names may hold dots: the longest leading part which names a data source is taken.
            StiDataSource dataSource = null;
            var index = parts.Length - 1;
            for (; index > 0; index--)
            {
                dataSource = dictionary.DataSources[string.Join(".", parts, 0, index)];
                if (dataSource != null) break;
            }
            if (dataSource == null) return null;

            // The parts between the data source and the column are names of parent relations.
            for (; index < parts.Length - 1; index++)
            {
                var parentSource = dataSource.GetParentDataSource(parts[index]);
                if (parentSource == null) break;

                dataSource = parentSource;
            }
            return dataSource;
        }

        /// <summary>
        /// Returns the column of a path: "DataSource.Column" or, with <paramref name="allowRelations"/>, also
        /// "DataSource.ParentRelation.Column" (the column of the parent data source); null where none is found.
        /// </summary>
        public static StiDataColumn GetDataColumnFromColumnName(StiDictionary dictionary, string column, bool allowRelations = false)
        {
            if (dictionary == null || string.IsNullOrWhiteSpace(column)) return null;

            var parts = column.Split('.');
            var columnName = parts[parts.Length - 1];

            if (!allowRelations)
            {
                var source = dictionary.DataSources[column.Substring(0, Math.Max(0, column.Length - columnName.Length - 1))];
                return source?.Columns[columnName];
            }

            return GetDataSourceFromDataColumn(dictionary, column)?.Columns[columnName];
        }

        /// <summary>
        /// Returns the name of the column as the dictionary shows it: its alias alone with <paramref name="onlyAlias"/>
        /// (when it has one), else as ToString().
        /// </summary>
        public string ToString(bool onlyAlias)
        {
            return onlyAlias && !string.IsNullOrEmpty(Alias) ? Alias : ToString();
        }

        /// <summary>
        /// Returns the path of the column as expressions name it: its data source (or business object) and its name,
        /// made identifiers ("Orders.Order_Date").
        /// </summary>
        public string GetColumnPath()
        {
            var report = DataSource?.Dictionary?.Report;
            var name = StiNameValidator.CorrectName(Name, report);

            if (DataSource != null)
                return $"{StiNameValidator.CorrectName(DataSource.Name, report)}.{name}";

            if (BusinessObject != null)
                return $"{BusinessObject.GetFullName()}.{name}";

            return name;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Constructors
        public StiDataColumn() : this(string.Empty, string.Empty, string.Empty, typeof(object))
        {
        }

        public StiDataColumn(string name) : this(name, name, name, typeof(object))
        {
        }

        public StiDataColumn(string name, Type type) : this(name, name, name, type)
        {
        }

        public StiDataColumn(string name, string alias, Type type) : this(name, name, alias, type)
        {
        }

        public StiDataColumn(string nameInSource, string name, string alias, Type type) : this(nameInSource, name, alias, type, null)
        {
        }

        public StiDataColumn(string nameInSource, string name, string alias, Type type, string key)
        {
            this.nameInSource = nameInSource ?? string.Empty;
            this.name = name ?? string.Empty;
            this.alias = alias ?? string.Empty;
            this.Type = type;
            this.Key = key;
        }

        public StiDataColumn(string nameInSource, string name, string alias, Type type, string key, bool primaryKey) : this(nameInSource, name, alias, type, key)
        {
            this.PrimaryKey = primaryKey;
        }
        #endregion
    }
}
