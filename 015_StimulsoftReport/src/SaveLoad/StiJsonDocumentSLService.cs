using System;
using System.IO;
using System.Text;
using Stimulsoft.Base;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads rendered documents as JSON.
    /// </summary>
    public class StiJsonDocumentSLService : StiDocumentSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiJsonDocumentSLService);
        #endregion

        #region Methods
        public override void Save(StiReport report, Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(report.SaveToJsonInternal(StiJsonSaveMode.Document));
            stream.Write(bytes, 0, bytes.Length);
        }

        public override void Load(StiReport report, Stream stream)
        {
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                report.LoadFromJsonInternal(reader.ReadToEnd());
            }
            report.OnDocumentLoaded();
        }

        public override StiSLActions GetAction()
        {
            return StiSLActions.Save | StiSLActions.Load;
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("JsonDocumentFiles", "*.mdc");
        }
        #endregion
    }
}
