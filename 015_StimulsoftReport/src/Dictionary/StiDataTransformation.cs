using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A data source made by the data engine from the other sources of the dictionary: its columns
    /// (StiDataTransformationColumn) are expressions over their columns; the rows of those sources are joined,
    /// filtered by Filters, grouped by the columns without a total and totalled by the others, then sorted by
    /// Sorts.
    /// </summary>
    public class StiDataTransformation : StiDataStoreSource, IStiQueryObject
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyJObject(nameof(Filters), StiJsonReportObjectHelper.Serialize.JObjectCollection(Filters, mode));
            jObject.AddPropertyJObject(nameof(Sorts), StiJsonReportObjectHelper.Serialize.JObjectCollection(Sorts, mode));
            jObject.AddPropertyJObject(nameof(Actions), StiJsonReportObjectHelper.Serialize.JObjectCollection(Actions, mode));
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                var items = (property.Value as JObject)?.Properties().Select(p => p.Value as JObject);
                if (items == null) continue;

                switch (property.Name)
                {
                    case nameof(Filters):
                        this.Filters = items.Select(StiDataFilterRule.LoadFromJson).ToList();
                        break;

                    case nameof(Sorts):
                        this.Sorts = items.Select(StiDataSortRule.LoadFromJson).ToList();
                        break;

                    case nameof(Actions):
                        this.Actions = items.Select(StiDataActionRule.LoadFromJson).ToList();
                        break;
                }
            }
        }
        #endregion

        #region IStiQueryObject
        string IStiAppComponent.GetName()
        {
            return Name;
        }

        IStiApp IStiAppComponent.GetApp()
        {
            return Dictionary?.Report;
        }

        public IStiAppDictionary GetDictionary()
        {
            return Dictionary;
        }

        /// <summary>
        /// The data sources of the names, neither this transformation nor one of its name (the one that its editor copies:
        /// an element's transformation is named as its source).
        /// </summary>
        public IEnumerable<IStiAppDataSource> GetDataSources(IEnumerable<string> dataNames)
        {
            return StiDataSourcePicker.Fetch(this, null, dataNames, Dictionary?.FetchDataSources()?.Where(s => !(s is StiDataTransformation t && t.Name == Name)));
        }

        /// <summary>
        /// The columns of the transformation, each a meter of the data engine.
        /// </summary>
        public List<IStiMeter> GetMeters()
        {
            return Columns.ToList().OfType<StiDataTransformationColumn>().Cast<IStiMeter>().ToList();
        }

        public List<string> RetrieveUsedDataNames(string group)
        {
            return StiUsedDataHelper.GetMany(GetMeters());
        }

        public bool IsDesigning => Dictionary?.Report?.IsDesigning == true;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the filters of the joined rows (their paths are "Source.Column").
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiDataFilterRule> Filters { get; set; } = new List<StiDataFilterRule>();

        /// <summary>
        /// Gets or sets the sorting of the rows (each rule names a column by its key).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiDataSortRule> Sorts { get; set; } = new List<StiDataSortRule>();

        /// <summary>
        /// Gets or sets the actions of the columns that the editor keeps.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiDataActionRule> Actions { get; set; } = new List<StiDataActionRule>();
        #endregion

        #region Methods
        /// <summary>
        /// The rows of the transformation as the data engine makes them.
        /// </summary>
        public StiDataTable RetrieveDataTable(StiDataRequestOption option)
        {
            return StiDataAnalyzer.Analyze(this, option, Filters, Sorts);
        }

        /// <summary>
        /// Connects the transformation to its rows, as the designer's view data window asks them.
        /// </summary>
        public void ConnectToData(StiDataRequestOption option)
        {
            Connect(true);
        }

        protected override Type GetDataAdapterType()
        {
            return typeof(StiDataTransformationAdapterService);
        }
        #endregion

        #region Constructors
        public StiDataTransformation()
        {
        }

        public StiDataTransformation(string nameInSource, string name) : base(nameInSource, name)
        {
        }
        #endregion
    }
}
