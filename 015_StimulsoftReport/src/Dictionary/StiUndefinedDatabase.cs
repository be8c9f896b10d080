#region Using

using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Stands for a database whose kind is not known (its class is not found when the report is loaded).
    /// It keeps what it was loaded from and saves it back unchanged; it registers no data.
    /// </summary>
    public class StiUndefinedDatabase : PriviVel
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

        #region Properties
        public override StiConnectionType ConnectionType => StiConnectionType.SQL;
        #endregion

        #region Methods
        /// <summary>
        /// An undefined database has no data to register.
        /// </summary>
        public override void RegData(StiDictionary dictionary, bool loadData)
        {
        }
        #endregion

        #region Constructors
        public StiUndefinedDatabase()
        {
        }

        public StiUndefinedDatabase(string name) : base(name, name)
        {
        }
        #endregion
    }
}
