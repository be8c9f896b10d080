using System;
using System.IO;
using System.Text;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads templates as JSON (.mrt holding JSON text).
    /// </summary>
    public class StiJsonReportSLService : StiReportSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiJsonReportSLService);
        #endregion

        #region Methods
        public override void Save(StiReport report, Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(report.SaveToJsonString());
            stream.Write(bytes, 0, bytes.Length);
        }

        public override void Load(StiReport report, Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                report.LoadFromJson(reader.ReadToEnd());
            }
        }

        public override StiSLActions GetAction()
        {
            return StiSLActions.Save | StiSLActions.Load;
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("ReportJsonFiles", "*.mrt");
        }
        #endregion
    }
}
