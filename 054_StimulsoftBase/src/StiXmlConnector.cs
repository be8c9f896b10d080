using System.Data;
using System.IO;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads an XML file into tables, after its schema (XSD) where one is given.
    /// </summary>
    public class StiXmlConnector : StiFileDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.XmlDataSource;

        public override string Name => "XML";

        public override StiFileType FileType => StiFileType.Xml;
        #endregion

        #region Methods
        public override DataSet GetDataSet(StiFileDataOptions options)
        {
            var xml = (StiXmlOptions)options;
            var dataSet = new DataSet();

            if (xml.IsSchema && xml.Schema != null && xml.Schema.Length > 0)
            {
                using (var stream = new MemoryStream(xml.Schema))
                    dataSet.ReadXmlSchema(stream);
            }

            if (xml.Content != null && xml.Content.Length > 0)
            {
                using (var stream = new MemoryStream(xml.Content))
                    dataSet.ReadXml(stream);
            }

            return dataSet;
        }
        #endregion
    }
}
