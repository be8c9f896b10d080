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
    /// Describes a relation between a parent and a child data source over the pairs of their columns.
    /// </summary>
    public class StiDataRelation : IStiName, IStiAlias, IStiInherited, ICloneable, IStiJsonReportObject, IStiAppDataRelation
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

        #region IStiAppDataRelation
        string IStiAppDataRelation.GetName()
        {
            return Name;
        }

        IStiAppDictionary IStiAppDataRelation.GetDictionary()
        {
            return Dictionary;
        }

        IStiAppDataSource IStiAppDataRelation.GetParentDataSource()
        {
            return ParentSource;
        }

        IStiAppDataSource IStiAppDataRelation.GetChildDataSource()
        {
            return ChildSource;
        }

        IEnumerable<string> IStiAppDataRelation.FetchParentColumns()
        {
            return ParentColumns;
        }

        IEnumerable<string> IStiAppDataRelation.FetchChildColumns()
        {
            return ChildColumns;
        }

        bool IStiAppDataRelation.GetActiveState()
        {
            return Active;
        }

        StiDataJoinType IStiAppDataRelation.GetJoinType()
        {
            return JoinType;
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// The data sources are written by their names; the dictionary finds them by these names after loading.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(Name), Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(NameInSource), NameInSource);
            jObject.AddPropertyStringNullOrEmpty(nameof(Alias), Alias);
            jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);
            jObject.AddPropertyBool(nameof(Active), Active);
            jObject.AddPropertyEnum(nameof(JoinType), JoinType, StiDataJoinType.Inner);
            jObject.AddPropertyStringNullOrEmpty(nameof(ParentSource), ParentSource?.Name ?? ParentSourceName);
            jObject.AddPropertyStringNullOrEmpty(nameof(ChildSource), ChildSource?.Name ?? ChildSourceName);
            jObject.AddPropertyStringArray(nameof(ParentColumns), ParentColumns);
            jObject.AddPropertyStringArray(nameof(ChildColumns), ChildColumns);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Name):
                        this.Name = property.DeserializeString();
                        break;

                    case nameof(NameInSource):
                        this.NameInSource = property.DeserializeString();
                        break;

                    case nameof(Alias):
                        this.Alias = property.DeserializeString();
                        break;

                    case nameof(Key):
                        this.Key = property.DeserializeString();
                        break;

                    case nameof(Active):
                        this.Active = property.DeserializeBool();
                        break;

                    case nameof(JoinType):
                        this.JoinType = property.DeserializeEnum<StiDataJoinType>();
                        break;

                    case nameof(ParentSource):
                        this.ParentSourceName = property.DeserializeString();
                        break;

                    case nameof(ChildSource):
                        this.ChildSourceName = property.DeserializeString();
                        break;

                    case nameof(ParentColumns):
                        this.ParentColumns = property.DeserializeStringArray();
                        break;

                    case nameof(ChildColumns):
                        this.ChildColumns = property.DeserializeStringArray();
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the parent data source while the relation is loaded and the data source is not found yet.
        /// </summary>
        internal string ParentSourceName { get; set; }

        /// <summary>
        /// Gets or sets the name of the child data source while the relation is loaded and the data source is not found yet.
        /// </summary>
        internal string ChildSourceName { get; set; }

        /// <summary>
        /// Finds the parent and the child data sources by the names which the relation was loaded with.
        /// </summary>
        internal void ResolveDataSources(StiDictionary dictionary)
        {
            if (ParentSource == null && !string.IsNullOrEmpty(ParentSourceName))
                ParentSource = dictionary.DataSources[ParentSourceName];

            if (ChildSource == null && !string.IsNullOrEmpty(ChildSourceName))
                ChildSource = dictionary.DataSources[ChildSourceName];

            ParentSourceName = null;
            ChildSourceName = null;
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            var relation = (StiDataRelation)MemberwiseClone();
            relation.ParentColumns = (string[])ParentColumns.Clone();
            relation.ChildColumns = (string[])ChildColumns.Clone();
            return relation;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the dictionary in which this relation is registered.
        /// </summary>
        [Browsable(false)]
        public StiDictionary Dictionary { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this relation is inherited from a master report.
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
        /// Gets or sets the name of the relation.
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

        private string nameInSource = string.Empty;
        /// <summary>
        /// Gets or sets the name of the relation in the data.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string NameInSource
        {
            get
            {
                return nameInSource;
            }
            set
            {
                nameInSource = value ?? string.Empty;
            }
        }

        private string alias = string.Empty;
        /// <summary>
        /// Gets or sets the alias of the relation.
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
        /// Gets or sets the name of the relation as the data knows it: the name in source, or the name when
        /// that is empty. Setting it sets the name in source.
        /// </summary>
        [Browsable(false)]
        public string RelationName
        {
            get
            {
                return string.IsNullOrEmpty(NameInSource) ? Name : NameInSource;
            }
            set
            {
                NameInSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent data source of the relation.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Reference)]
        [StiCategory("Data")]
        public StiDataSource ParentSource { get; set; }

        /// <summary>
        /// Gets or sets the child data source of the relation.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Reference)]
        [StiCategory("Data")]
        public StiDataSource ChildSource { get; set; }

        private string[] parentColumns = new string[0];
        /// <summary>
        /// Gets or sets the names of the columns of the parent data source.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public string[] ParentColumns
        {
            get
            {
                return parentColumns;
            }
            set
            {
                parentColumns = value ?? new string[0];
            }
        }

        private string[] childColumns = new string[0];
        /// <summary>
        /// Gets or sets the names of the columns of the child data source.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public string[] ChildColumns
        {
            get
            {
                return childColumns;
            }
            set
            {
                childColumns = value ?? new string[0];
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the relation is used when the report renders.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(false)]
        public bool Active { get; set; }

        /// <summary>
        /// Gets or sets how the rows of the two data sources are joined where the data engine joins them.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiDataJoinType.Inner)]
        public StiDataJoinType JoinType { get; set; } = StiDataJoinType.Inner;

        /// <summary>
        /// Gets or sets the key of the relation.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(null)]
        public string Key { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the child row refers to the parent row: the values of each pair of columns are equal.
        /// </summary>
        public bool IsRelated(DataRow parentRow, DataRow childRow)
        {
            if (parentRow == null || childRow == null) return false;

            var count = Math.Min(ParentColumns.Length, ChildColumns.Length);
            if (count == 0) return false;

            for (var index = 0; index < count; index++)
            {
                var parentValue = GetRowValue(ParentSource, parentRow, ParentColumns[index]);
                var childValue = GetRowValue(ChildSource, childRow, ChildColumns[index]);

                if (parentValue == null || childValue == null) return false;
                if (!Equals(parentValue, childValue) && parentValue.ToString() != childValue.ToString()) return false;
            }
            return true;
        }

        private static object GetRowValue(StiDataSource dataSource, DataRow row, string columnName)
        {
            var column = dataSource?.Columns[columnName];
            var nameInData = column != null ? column.NameInSource : columnName;

            if (!string.IsNullOrEmpty(nameInData) && row.Table.Columns.Contains(nameInData))
                return row[nameInData] is DBNull ? null : row[nameInData];

            if (row.Table.Columns.Contains(columnName))
                return row[columnName] is DBNull ? null : row[columnName];

            return null;
        }

        /// <summary>
        /// Returns the name as the dictionary shows it: its alias alone with <paramref name="onlyAlias"/>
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
        public StiDataRelation() : this(string.Empty, string.Empty, string.Empty, null, null, new string[0], new string[0])
        {
        }

        public StiDataRelation(string nameInSource, StiDataSource parentSource, StiDataSource childSource, string[] parentColumns, string[] childColumns)
            : this(nameInSource, nameInSource, nameInSource, parentSource, childSource, parentColumns, childColumns)
        {
        }

        public StiDataRelation(string nameInSource, string name, string alias, StiDataSource parentSource, StiDataSource childSource, string[] parentColumns, string[] childColumns)
            : this(nameInSource, name, alias, parentSource, childSource, parentColumns, childColumns, null)
        {
        }

        public StiDataRelation(string nameInSource, string name, string alias, StiDataSource parentSource, StiDataSource childSource, string[] parentColumns, string[] childColumns, string key)
        {
            this.NameInSource = nameInSource;
            this.Name = name;
            this.Alias = alias;
            this.ParentSource = parentSource;
            this.ChildSource = childSource;
            this.ParentColumns = parentColumns;
            this.ChildColumns = childColumns;
            this.Key = key;
        }

        public StiDataRelation(string nameInSource, string name, string alias, StiDataSource parentSource, StiDataSource childSource,
            string[] parentColumns, string[] childColumns, bool active)
            : this(nameInSource, name, alias, parentSource, childSource, parentColumns, childColumns, null)
        {
            this.Active = active;
        }

        public StiDataRelation(string nameInSource, string name, string alias, StiDataSource parentSource, StiDataSource childSource,
            string[] parentColumns, string[] childColumns, bool active, StiDataJoinType joinType)
            : this(nameInSource, name, alias, parentSource, childSource, parentColumns, childColumns, null)
        {
            this.Active = active;
            this.JoinType = joinType;
        }
        #endregion
    }
}
