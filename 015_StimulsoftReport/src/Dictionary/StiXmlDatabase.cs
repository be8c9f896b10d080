#region Using

using System.ComponentModel;
using System.Data;
using System.IO;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a database which reads an XML file (with an optional XSD schema) into a DataSet.
    /// </summary>
    public class StiXmlDatabase : StiFileDatabase
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(PathSchema), PathSchema);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(PathSchema));
            if (property != null)
                this.PathSchema = property.DeserializeString();
        }
        #endregion

        #region Properties
        private string pathSchema = string.Empty;
        /// <summary>
        /// Gets or sets the path of the XSD schema of the data.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("")]
        public string PathSchema
        {
            get
            {
                return pathSchema;
            }
            set
            {
                pathSchema = value ?? string.Empty;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().XmlDatabaseEdit(this, dictionary, newDatabase);
        }

        protected override DataSet CreateDataSet(byte[] content)
        {
            var dataSet = new DataSet();

            if (!string.IsNullOrWhiteSpace(PathSchema) && File.Exists(PathSchema))
                dataSet.ReadXmlSchema(PathSchema);

            using (var stream = new MemoryStream(content))
            {
                dataSet.ReadXml(stream);
            }
            return dataSet;
        }
        #endregion

        #region Constructors
        public StiXmlDatabase()
        {
        }

        public StiXmlDatabase(string name, string pathSchema, string pathData) : this(name, name, pathSchema, pathData, null)
        {
        }

        public StiXmlDatabase(string name, string alias, string pathSchema, string pathData, string key) : base(name, alias, pathData, key)
        {
            this.PathSchema = pathSchema;
        }
        #endregion
    }
}
