using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using PRIRONOR.CertificatePrintouts;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.Impl;
using PRIRONOR.CertificatePrintouts.Impl.DefRepo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;
using PRIRONOR.CertificatePrintouts.WindsorInstallers;
using PRIRONOR.Certificates;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Xunit;

namespace Samples.Tests
{
    /// <summary>
    /// 072–077: a certificate printout, made by the printouts' process manager from a printout package (a definition) and
    /// a certificate's data, through the contract 4 broker and the package's own app domain.
    /// </summary>
    public class CertificatePrintoutTests
    {
        /// <summary>
        /// The host's settings of the printouts: none set.
        /// </summary>
        private class NoSettings : IContractPrintoutSettingsProvider
        {
            public T GetSettingValue<T>(string settingCollection, string settingName, IContractPrintoutUserIdentity userIdentity) => default(T);
        }

        [Fact]
        public void PrintoutOfACertificateIsGeneratedFromItsPackageAndData()
        {
            // The package's folder is the one of the program's assemblies, which its app domain loads.
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var manifest = Path.Combine(folder, "PrintoutManifest.xml");
            var template = Path.Combine(folder, "CAL.mrt");
            var data = Path.Combine(Path.GetTempPath(), "certificate-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                File.WriteAllText(data,
                    "<Certificate xmlns:c=\"http://www.certificates.example/em/certificate\" c:modelVersion=\"2.0.0\">" +
                    "<Measurement><Point>10</Point><Reading>9.98</Reading></Measurement>" +
                    "<Measurement><Point>20</Point><Reading>20.03</Reading></Measurement></Certificate>");
                File.WriteAllText(manifest,
                    "<PrintoutManifest PrintoutName=\"Calibration\" PrintoutVersion=\"1.0.0\" ContractVersion=\"4.1.0\" ModelVersion=\"2.0.0\" " +
                    "EntryAssemblyName=\"PRIRONOR.CertificatePrintouts.Bridge.V4.dll\"><Certificate Code=\"CAL\" Languages=\"en,de\" /></PrintoutManifest>");

                // The package's template: a row a measurement, under a title in the printout's language.
                var dataSet = new DataSet();
                dataSet.ReadXml(data);
                var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
                report.RegData(dataSet);
                report.Dictionary.Synchronize();
                report.Dictionary.Variables.Add(new Stimulsoft.Report.Dictionary.StiVariable("", "Language", "Language", typeof(string), "", false));
                var title = new StiReportTitleBand(new RectangleD(0, 0, 400, 20));
                title.Components.Add(new StiText(new RectangleD(0, 0, 400, 20), "Certificate {Language}"));
                var band = new StiDataBand(new RectangleD(0, 0, 400, 20)) { DataSourceName = "Measurement" };
                band.Components.Add(new StiText(new RectangleD(0, 0, 200, 20), "{Measurement.Point}"));
                band.Components.Add(new StiText(new RectangleD(200, 0, 200, 20), "{Measurement.Reading}"));
                report.Pages[0].Components.Add(title);
                report.Pages[0].Components.Add(band);
                report.Save(template);

                using (var container = new WindsorContainer())
                {
                    container.AddFacility<TypedFactoryFacility>();
                    container.Register(Component.For<IContractPrintoutSettingsProvider>().Instance(new NoSettings()));
                    container.Install(new MainInstaller(), new BridgeInstaller());
                    container.Resolve<ICertPrintoutDefinitionsReader>().LoadDefinitions(folder);

                    var output = new MemoryStream();
                    var process = container.Resolve<ICertPrintoutProcessManager>().CreateCertPrintoutProcess(new CreateCertPrintoutProcessRequest
                    {
                        CertificateType = "CAL",
                        DataPath = data,
                        Language = CertificateLanguage.De,
                        OutputStream = output
                    });
                    CertificatePrintoutGenerationResult result;
                    using (process)
                        result = process.Generate(new BaseContractUserIdentity("tester"), CancellationToken.None).Result;

                    Assert.Equal(1, result.AdditionalData["PageCount"]);
                    using (var pdf = UglyToad.PdfPig.PdfDocument.Open(output.ToArray()))
                        Assert.Equal("Certificate de 10 9.98 20 20.03", string.Join(" ", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text)));
                }
            }
            finally
            {
                File.Delete(manifest);
                File.Delete(template);
                File.Delete(data);
            }
        }

        /// <summary>
        /// The packages of one printout are found by its name among the packages of other printouts.
        /// </summary>
        [Fact]
        public void PackagesAreFoundByTheirPrintoutsName()
        {
            var repository = new PackagesInfoRepository();
            var calibration = new PrintoutPackageInfo(new PrintoutManifest { PrintoutName = "Calibration" }, "Calibration");
            var inspection = new PrintoutPackageInfo(new PrintoutManifest { PrintoutName = "Inspection" }, "Inspection");
            repository.GetOrCreatePrintoutPackageInfos("CAL").Add(calibration);
            repository.GetOrCreatePrintoutPackageInfos("INS").Add(inspection);

            Assert.Equal(new[] { inspection }, repository.GetAllPackagesByName("Inspection"));
        }
    }
}
