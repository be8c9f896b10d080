#region Using

using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the data sources which take their data from the data store of the
    /// dictionary under a name (NameInSource).
    /// </summary>
    public abstract class StiDataStoreSource : StiDataSource
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(NameInSource), NameInSource);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(NameInSource));
            if (property != null)
                this.NameInSource = property.DeserializeString();
        }
        #endregion

        #region Properties
        private string nameInSource = string.Empty;
        /// <summary>
        /// Gets or sets the name of the data in the data store (for a table of a registered DataSet: "DataSetName.TableName").
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public virtual string NameInSource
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
        #endregion

        #region Constructors
        protected StiDataStoreSource() : this(string.Empty, string.Empty, string.Empty)
        {
        }

        protected StiDataStoreSource(string nameInSource, string name) : this(nameInSource, name, name)
        {
        }

        protected StiDataStoreSource(string nameInSource, string name, string alias) : this(nameInSource, name, alias, null)
        {
        }

        protected StiDataStoreSource(string nameInSource, string name, string alias, string key) : base(name, alias, key)
        {
            this.NameInSource = nameInSource;
        }
        #endregion
    }
}
