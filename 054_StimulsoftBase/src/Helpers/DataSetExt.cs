using System.Data;
using System.IO;

namespace Stimulsoft.Base.Helpers
{
    public static class DataSetExt
    {
        /// <summary>
        /// Returns the data set as the bytes of its XML with the schema (the data editor's XML).
        /// </summary>
        public static byte[] WriteToArray(this DataSet dataSet)
        {
            using (var stream = new MemoryStream())
            {
                dataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
                return stream.ToArray();
            }
        }
    }
}
