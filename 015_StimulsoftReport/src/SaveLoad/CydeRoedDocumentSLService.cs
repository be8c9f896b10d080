using System;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads packed documents (.mdz): the XML of the document packed by CydeRoer.
    /// </summary>
    public class CydeRoedDocumentSLService : StiXmlDocumentSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(CydeRoedDocumentSLService);
        #endregion

        #region Methods
        public override void Save(StiReport report, Stream stream)
        {
            using (var xml = new MemoryStream())
            {
                base.Save(report, xml);

                var bytes = StiGZipHelper.Pack(xml.ToArray());
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public override void Load(StiReport report, Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);

                using (var unpacked = new MemoryStream(CydeRoer.Unpack(buffer.ToArray())))
                {
                    base.Load(report, unpacked);
                }
            }
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("PackedDocumentFiles", "*.mdz");
        }
        #endregion
    }
}
