#region Using

using System;

using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Stands for a data source whose kind is not known (its class is not found when the report is loaded).
    /// It keeps what it was loaded from and saves it back unchanged; it has no data.
    /// </summary>
    public class StiUndefinedDataSource : StiDataStoreSource
    {
        #region IStiJsonReportObject
        private JObject loadedObject;

        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return loadedObject != null ? (JObject)loadedObject.DeepClone() : base.SaveToJsonObject(mode);
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            loadedObject = (JObject)jObject.DeepClone();
        }
        #endregion

        #region Methods
        /// <summary>
        /// An undefined data source has no adapter.
        /// </summary>
        protected override Type GetDataAdapterType()
        {
            return null;
        }
        #endregion

        #region Constructors
        public StiUndefinedDataSource()
        {
        }

        public StiUndefinedDataSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }
        #endregion
    }
}
