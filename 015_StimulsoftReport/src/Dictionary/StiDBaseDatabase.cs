#region Using

using System.ComponentModel;
using System.Data;
using System.IO;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a database which reads dBase files: PathData is a .dbf file (one table) or a folder (a table for
    /// each .dbf file), read in the code page of CodePage (0: the one each file names).
    /// </summary>
    public class StiDBaseDatabase : StiFileDatabase
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyInt(nameof(CodePage), CodePage);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property(nameof(CodePage));
            if (property != null)
                this.CodePage = property.DeserializeInt();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the code page of the files; 0 takes the one each file names.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        [DefaultValue(0)]
        public int CodePage { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Opens the designer's dialog of the connection.
        /// </summary>
        public override System.Windows.Forms.DialogResult Edit(StiDictionary dictionary, bool newDatabase)
        {
            return StiDataEditorsHelper.Get().DBaseDatabaseEdit(this, dictionary, newDatabase);
        }

        public override DataSet GetDataSet()
        {
            if (EmbeddedData != null || !Directory.Exists(PathData))
                return base.GetDataSet();

            var dataSet = StiDataLeader.GetDataSet(StiDBaseConnector.Get(), new StiDBaseOptions(PathData, CodePage));
            dataSet.DataSetName = Name;
            return dataSet;
        }

        protected override DataSet CreateDataSet(byte[] content)
        {
            var dataSet = new DataSet(Name);
            dataSet.Tables.Add(StiDBaseConnector.Get().ReadTable(Path.GetFileNameWithoutExtension(PathData), content, new StiDBaseOptions(PathData, CodePage)));
            return dataSet;
        }
        #endregion

        #region Constructors
        public StiDBaseDatabase() : this(string.Empty, string.Empty)
        {
        }

        public StiDBaseDatabase(string name, string pathData) : this(name, name, pathData, null)
        {
        }

        public StiDBaseDatabase(string name, string alias, string pathData, string key) : base(name, alias, pathData, key)
        {
        }
        #endregion
    }
}
