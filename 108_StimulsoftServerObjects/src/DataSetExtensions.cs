using System.Data;
using System.IO;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Moves a DataSet to and from the bytes of a data snapshot (XML with the schema).
    /// </summary>
    public static class DataSetExtensions
    {
        #region Methods
        public static byte[] WriteToArray(DataSet dataSet)
        {
            using (var stream = new MemoryStream())
            {
                dataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
                return stream.ToArray();
            }
        }

        public static void Read(this DataSet dataSet, byte[] content)
        {
            using (var stream = new MemoryStream(content))
            {
                dataSet.ReadXml(stream);
            }
        }

        /// <summary>
        /// Reads the snapshot's bytes after a schema given apart (XSD text), where one is given.
        /// </summary>
        public static void Read(this DataSet dataSet, string schema, byte[] content)
        {
            if (!string.IsNullOrEmpty(schema))
            {
                using (var reader = new StringReader(schema))
                    dataSet.ReadXmlSchema(reader);
            }

            dataSet.Read(content);
        }
        #endregion
    }
}
