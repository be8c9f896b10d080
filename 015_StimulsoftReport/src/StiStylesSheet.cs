#region Using directives
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A styles file (.sts): the XML that StiSerializing writes for a collection of styles, with
    /// "StiStyles" as its application.
    /// </summary>
    public class StiStylesSheet
    {
        #region Consts
        public const string Application = "StiStyles";
        #endregion

        #region Properties
        /// <summary>
        /// Gets the styles that the sheet saves and loads into.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiStylesCollection Styles { get; }
        #endregion

        #region Methods.Save
        public void Save(string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Save(stream);
            }
        }

        public void Save(Stream stream)
        {
            CreateSerializing().Serialize(this, stream, Application);
        }
        #endregion

        #region Methods.Load
        /// <summary>
        /// Replaces the styles with the styles of the file.
        /// </summary>
        public void Load(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                Load(stream);
            }
        }

        /// <summary>
        /// Replaces the styles with the styles read from the stream.
        /// </summary>
        public void Load(Stream stream)
        {
            Styles.Clear();

            CreateSerializing().Deserialize(this, stream, Application);
        }

        /// <summary>
        /// Replaces the styles with the styles of a styles file in JSON: an object whose "Styles" holds one
        /// object a style, as the report keeps its styles in JSON.
        /// </summary>
        public void LoadFromJsonFile(string path)
        {
            Styles.Clear();

            var jObject = JObject.Parse(File.ReadAllText(path));
            var jStyles = jObject["Styles"] as JObject;
            if (jStyles == null) return;

            foreach (var jStyle in jStyles.Properties().Select(p => p.Value).OfType<JObject>())
            {
                Styles.Add(StiStylesCollection.LoadStyleFromJObject(jStyle));
            }
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Every writable property is written, not only those marked StiSerializable (a style's
        /// Image, for one, is not marked).
        /// </summary>
        private static StiSerializing CreateSerializing()
        {
            return new StiSerializing(new StiReportObjectStringConverter())
            {
                CheckSerializable = false
            };
        }
        #endregion

        #region this
        public StiStylesSheet(StiStylesCollection styles)
        {
            this.Styles = styles;
        }
        #endregion
    }
}
