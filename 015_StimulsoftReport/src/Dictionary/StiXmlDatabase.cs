#region Using

using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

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
            jObject.AddPropertyEnum(nameof(XmlType), XmlType, StiXmlType.AdoNetXml);
            jObject.AddPropertyEnum(nameof(RelationDirection), RelationDirection, StiRelationDirection.ParentToChild);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(PathSchema));
            if (property != null)
                this.PathSchema = property.DeserializeString();

            property = jObject.Property(nameof(XmlType));
            if (property != null)
                this.XmlType = property.DeserializeEnum<StiXmlType>();

            property = jObject.Property(nameof(RelationDirection));
            if (property != null)
                this.RelationDirection = property.DeserializeEnum<StiRelationDirection>();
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

        /// <summary>
        /// Gets or sets how the file is read: as the XML of an ADO.NET data set (with its schema), or as plain XML
        /// whose repeated elements make the tables.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiXmlType.AdoNetXml)]
        public StiXmlType XmlType { get; set; } = StiXmlType.AdoNetXml;

        /// <summary>
        /// Gets or sets the direction of the relations between nested elements of plain XML.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiRelationDirection.ParentToChild)]
        public StiRelationDirection RelationDirection { get; set; } = StiRelationDirection.ParentToChild;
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
            if (XmlType == StiXmlType.Xml)
            {
                XDocument document;
                using (var stream = new MemoryStream(content))
                {
                    document = XDocument.Load(stream);
                }
                var json = new JObject { [document.Root.Name.LocalName] = ToJson(document.Root) };
                return StiJsonToDataSetConverterV3.GetDataSet(json.ToString(), RelationDirection);
            }

            var dataSet = new DataSet();

            if (!string.IsNullOrWhiteSpace(PathSchema))
            {
                // The schema, as the data, from a file or from what PathSchema names as a hyperlink (a resource of the report…).
                var schema = File.Exists(PathSchema) ? File.ReadAllBytes(PathSchema) : Stimulsoft.Report.Helpers.StiHyperlinkProcessor.GetBytes(Dictionary?.Report, PathSchema, false, false);
                if (schema != null)
                    using (var schemaStream = new MemoryStream(schema))
                        dataSet.ReadXmlSchema(schemaStream);
            }

            using (var stream = new MemoryStream(content))
            {
                dataSet.ReadXml(stream);
            }
            return dataSet;
        }

        /// <summary>
        /// Returns plain XML as JSON: an element with neither attributes nor elements is its text; the attributes and
        /// elements of the others are their properties, elements of the same name an array.
        /// </summary>
        private static JToken ToJson(XElement element)
        {
            if (!element.HasElements && !element.HasAttributes)
                return element.Value;

            var jObject = new JObject();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
                jObject[attribute.Name.LocalName] = attribute.Value;

            foreach (var group in element.Elements().GroupBy(e => e.Name.LocalName))
            {
                var items = group.Select(ToJson).ToList();
                jObject[group.Key] = items.Count == 1 ? items[0] : new JArray(items);
            }
            return jObject;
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
