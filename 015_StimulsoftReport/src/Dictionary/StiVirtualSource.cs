#region Using

using System;
using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source over another data source of the dictionary (NameInSource): its rows are the rows of
    /// that source, filtered and sorted, or grouped by GroupColumns with the totals which Results name.
    /// </summary>
    public class StiVirtualSource : StiDataStoreSource
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringArray(nameof(Sort), Sort);
            jObject.AddPropertyEnum(nameof(FilterMode), FilterMode, StiFilterMode.And);
            jObject.AddPropertyStringArray(nameof(GroupColumns), GroupColumns);
            jObject.AddPropertyStringArray(nameof(Results), Results);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Sort):
                        this.Sort = property.DeserializeStringArray();
                        break;

                    case nameof(FilterMode):
                        this.FilterMode = (StiFilterMode)Enum.Parse(typeof(StiFilterMode), property.Value.ToObject<string>());
                        break;

                    case nameof(GroupColumns):
                        this.GroupColumns = property.DeserializeStringArray();
                        break;

                    case nameof(Results):
                        this.Results = property.DeserializeStringArray();
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public override object Clone()
        {
            var dataSource = (StiVirtualSource)base.Clone();
            dataSource.Sort = Sort.Clone() as string[];
            dataSource.Filters = Filters.Clone() as StiFiltersCollection;
            dataSource.GroupColumns = GroupColumns.Clone() as string[];
            dataSource.Results = Results.Clone() as string[];
            return dataSource;
        }
        #endregion

        #region Properties
        private string[] sort = new string[0];
        /// <summary>
        /// Gets or sets the sorting of the rows: "ASC" or "DESC" followed by the path of a column (relation names, then the column).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public string[] Sort
        {
            get
            {
                return sort;
            }
            set
            {
                sort = value ?? new string[0];
            }
        }

        private StiFiltersCollection filters = new StiFiltersCollection();
        /// <summary>
        /// Gets or sets the filters of the rows.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiFiltersCollection Filters
        {
            get
            {
                return filters;
            }
            set
            {
                filters = value ?? new StiFiltersCollection();
            }
        }

        /// <summary>
        /// Gets or sets how the filters are joined: all of them (And) or any of them (Or).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiFilterMode.And)]
        public StiFilterMode FilterMode { get; set; } = StiFilterMode.And;

        private string[] groupColumns = new string[0];
        /// <summary>
        /// Gets or sets the columns which group the rows; a name may start with "DESC" (descending order of the groups)
        /// or "NONE" (the groups stay in the order of the rows).
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public string[] GroupColumns
        {
            get
            {
                return groupColumns;
            }
            set
            {
                groupColumns = value ?? new string[0];
            }
        }

        private string[] results = new string[0];
        /// <summary>
        /// Gets or sets the totals of the groups as triples: the column, the function (Sum, Count, Avg…) and the name of the new column.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public string[] Results
        {
            get
            {
                return results;
            }
            set
            {
                results = value ?? new string[0];
            }
        }
        #endregion

        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiVirtualAdapterService);
        }
        #endregion

        #region Constructors
        public StiVirtualSource()
        {
        }

        public StiVirtualSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiVirtualSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiVirtualSource(string nameInSource, string name, string alias, string key) : base(nameInSource, name, alias, key)
        {
        }
        #endregion
    }
}
