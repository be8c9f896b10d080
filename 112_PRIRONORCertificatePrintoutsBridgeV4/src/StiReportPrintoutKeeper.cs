using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using Castle.Core.Logging;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.Facade.V4;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using Stimulsoft.Report;

namespace PRIRONOR.CertificatePrintouts.Bridge.V4
{
    /// <summary>
    /// Makes a certificate's printout with the report engine: the package's template of the certificate (its code with
    /// .mrt, in the package's folder) gets the certificate's data XML as its data and the language as its variable
    /// "Language" (where it has one), is rendered in the culture asked for and exported as PDF into the output.
    /// </summary>
    public class StiReportPrintoutKeeper : IPrintoutDefinitionBridgeKeeper
    {
        public ILogger Logger { get; set; } = NullLogger.Instance;

        public CertificatePrintoutGenerationResult Generate(CertificateStore storageType, string dataPath, string certificateCode, string lang, Stream outputStream,
            IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture = null)
        {
            if (!File.Exists(dataPath))
                throw new FileNotFoundException("The certificate's data is not found.", dataPath);

            var template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, certificateCode + ".mrt");
            Logger.Info($"StiReportPrintoutKeeper :: printing {dataPath} with {template} in {lang} for {userIdentity}");

            var data = new DataSet();
            data.ReadXml(dataPath);

            var report = new StiReport();
            report.Load(template);
            report.RegData(data);
            var language = report.Dictionary.Variables["Language"];
            if (language != null)
                language.Value = lang;

            var thread = Thread.CurrentThread;
            var previousCulture = thread.CurrentCulture;
            try
            {
                if (!string.IsNullOrEmpty(culture))
                    thread.CurrentCulture = CultureInfo.GetCultureInfo(culture);

                report.Render(false);
                report.ExportDocument(StiExportFormat.Pdf, outputStream);
            }
            finally
            {
                thread.CurrentCulture = previousCulture;
            }

            return new CertificatePrintoutGenerationResult
            {
                AdditionalData = new Dictionary<string, object> { { "PageCount", report.RenderedPages.Count } }
            };
        }
    }
}
