using System;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads packed templates (.mrz): the XML of the template packed by CydeRoer.
    /// Packed JSON templates are loaded too.
    /// </summary>
    public class CydeRoedReportSLService : StiXmlReportSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(CydeRoedReportSLService);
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
                var content = CydeRoer.Unpack(buffer.ToArray());

                using (var unpacked = new MemoryStream(content))
                {
                    if (StiReport.IsJsonFile(content))
                        new StiJsonReportSLService().Load(report, unpacked);
                    else
                        base.Load(report, unpacked);
                }
            }
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("PackedReportFiles", "*.mrz");
        }
        #endregion
    }
}
