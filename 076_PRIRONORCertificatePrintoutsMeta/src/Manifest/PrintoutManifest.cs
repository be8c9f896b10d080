using System.Collections.Generic;

namespace PRIRONOR.CertificatePrintouts.MetaInfo.Manifest
{
    /// <summary>
    /// What a printout package says of itself (its PrintoutManifest.xml): its name and version, the printout contract and
    /// data model versions it is made for, the assembly that holds it, where it reads the data from, and its certificates.
    /// </summary>
    public class PrintoutManifest
    {
        public string PrintoutName { get; set; }

        public SignificantVersion PrintoutVersion { get; set; }

        public SignificantVersion ContractVersion { get; set; }

        public SignificantVersion ModelVersion { get; set; }

        public string EntryAssemblyName { get; set; }

        public CertificateStore CertificateStore { get; set; }

        public IList<CertificateInfo> Certificates { get; } = new List<CertificateInfo>();

        public PrintoutPackageId PrintoutId => new PrintoutPackageId(PrintoutName, PrintoutVersion);

        public string FullName => $"{PrintoutName} v.{PrintoutVersion}";

        public override string ToString() => FullName;
    }
}
