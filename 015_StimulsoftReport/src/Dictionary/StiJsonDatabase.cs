#region Using

using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a database which reads a JSON file into a DataSet (tables for the arrays, relations between nested arrays).
    /// </summary>
    public class StiJsonDatabase : StiFileDatabase
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyEnum(nameof(RelationDirection), RelationDirection, StiRelationDirection.ParentToChild);
            if (Headers.Count > 0)
            {
                var headers = new JObject();
                foreach (string key in Headers.AllKeys)
                    headers.Add(key, Headers[key]);
                jObject.Add(nameof(Headers), headers);
            }
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(RelationDirection));
            if (property != null)
                this.RelationDirection = property.DeserializeEnum<StiRelationDirection>();

            Headers = new NameValueCollection();
            if (jObject.Property(nameof(Headers))?.Value is JObject headers)
            {
                foreach (var header in headers.Properties())
                    Headers.Add(header.Name, (string)header.Value);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the direction of the relations between nested arrays.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiRelationDirection.ParentToChild)]
        public StiRelationDirection RelationDirection { get; set; } = StiRelationDirection.ParentToChild;

        private NameValueCollection headers = new NameValueCollection();
        /// <summary>
        /// Gets or sets the headers of the request when the JSON is read from a web address.
        /// </summary>
        [Browsable(false)]
        public NameValueCollection Headers
        {
            get
            {
                return headers;
            }
            set
            {
                headers = value ?? new NameValueCollection();
            }
        }

        protected override NameValueCollection RequestHeaders => Headers;
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().JsonDatabaseEdit(this, dictionary, newDatabase);
        }

        protected override DataSet CreateDataSet(byte[] content)
        {
            return StiJsonToDataSetConverterV3.GetDataSet(content, RelationDirection);
        }
        #endregion

        #region Constructors
        public StiJsonDatabase()
        {
        }

        public StiJsonDatabase(string name, string pathData) : base(name, pathData)
        {
        }

        public StiJsonDatabase(string name, string alias, string pathData, string key) : base(name, alias, pathData, key)
        {
        }
        #endregion
    }
}
