#region Using

using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a database which reads GIS data of a file: WKT text (a table of separated values whose header names
    /// the columns, the geometries among them as WKT) or GeoJSON (a row a feature: its properties and its geometry,
    /// as GeoJSON text, in the column "Geometry").
    /// </summary>
    public class StiGisDatabase : StiFileDatabase
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(Separator), Separator);
            jObject.AddPropertyEnum(nameof(DataType), DataType, StiGisDataType.Wkt);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Separator):
                        this.Separator = property.DeserializeString();
                        break;

                    case nameof(DataType):
                        this.DataType = property.DeserializeEnum<StiGisDataType>();
                        break;
                }
            }
        }
        #endregion

        #region Properties
        private string separator = "|";
        /// <summary>
        /// Gets or sets the separator of the values of WKT data.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue("|")]
        public string Separator
        {
            get
            {
                return separator;
            }
            set
            {
                separator = value ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the format of the data.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(StiGisDataType.Wkt)]
        public StiGisDataType DataType { get; set; } = StiGisDataType.Wkt;
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().GisDatabaseEdit(this, dictionary, newDatabase);
        }

        protected override DataSet CreateDataSet(byte[] content)
        {
            var dataSet = new DataSet(Name);
            var tableName = Path.GetFileNameWithoutExtension(PathData);
            var text = Encoding.UTF8.GetString(content);

            if (DataType == StiGisDataType.GeoJSON)
                dataSet.Tables.Add(ReadGeoJson(tableName, text));
            else
                dataSet.Tables.Add(StiCsvHelper.ReadTable(tableName, text, string.IsNullOrEmpty(Separator) ? '|' : Separator[0]));

            return dataSet;
        }

        private static DataTable ReadGeoJson(string tableName, string text)
        {
            var table = new DataTable(tableName);
            var features = (JObject.Parse(text)["features"] as JArray)?.OfType<JObject>().ToList();
            if (features == null) return table;

            foreach (var name in features.SelectMany(f => (f["properties"] as JObject)?.Properties().Select(p => p.Name) ?? Enumerable.Empty<string>()).Distinct())
                table.Columns.Add(name, typeof(string));

            var geometryName = "Geometry";
            while (table.Columns.Contains(geometryName)) geometryName += "_";
            table.Columns.Add(geometryName, typeof(string));

            foreach (var feature in features)
            {
                var row = table.NewRow();
                if (feature["properties"] is JObject properties)
                {
                    foreach (var property in properties.Properties())
                        row[property.Name] = property.Value.Type == JTokenType.Null ? System.DBNull.Value : property.Value.ToString();
                }
                row[geometryName] = feature["geometry"]?.ToString(Newtonsoft.Json.Formatting.None);
                table.Rows.Add(row);
            }
            return table;
        }
        #endregion

        #region Constructors
        public StiGisDatabase()
        {
        }

        public StiGisDatabase(string name, string pathData) : base(name, pathData)
        {
        }

        public StiGisDatabase(string name, string alias, string pathData, string key) : base(name, alias, pathData, key)
        {
        }
        #endregion
    }
}
