#region Using

using System;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source whose rows the user typed into the report (the designer's user source form): the
    /// report keeps them in DataEncrypted as CSV text, with a header naming the columns.
    /// </summary>
    public class StiDbUserSource : StiDataStoreSource
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(DataEncrypted), DataEncrypted);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(DataEncrypted))
                    this.DataEncrypted = property.DeserializeString();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the rows of the data source as CSV text: the first line names the columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public string DataEncrypted { get; set; }
        #endregion

        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiDbUserAdapterService);
        }
        #endregion

        #region Constructors
        public StiDbUserSource()
        {
        }

        public StiDbUserSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }
        #endregion
    }
}
