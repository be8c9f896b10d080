using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PRIRONOR.Certificates;
using PRIRONOR.ValueMap;
using PRIRONOR.ValueMap.EnumConverting;

namespace PRIRONOR.CertificatePrintouts.MetaInfo.Manifest
{
    /// <summary>
    /// Reads the manifest format 1:
    /// &lt;PrintoutManifest PrintoutName="…" PrintoutVersion="1.0.0" ContractVersion="4.1.0" ModelVersion="1.0.0"
    /// EntryAssemblyName="Printout.dll" CertificateStore="Default"&gt; &lt;Certificate Code="…" Languages="en,de" /&gt;…
    /// </summary>
    public class XmlManifestReader : IManifestReader
    {
        private static readonly IEnumConverter<CertificateLanguage> Languages = CachedEnumConverter.Create<CertificateLanguage>(StringCase.Lower);

        public PrintoutManifest ReadManifest(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            if (root == null || root.Name.LocalName != "PrintoutManifest")
                throw new InvalidOperationException("The file is no printout manifest.");

            var manifest = new PrintoutManifest
            {
                PrintoutName = Required(root, "PrintoutName"),
                PrintoutVersion = SignificantVersion.Parse(Required(root, "PrintoutVersion")),
                ContractVersion = SignificantVersion.Parse(Required(root, "ContractVersion")),
                ModelVersion = SignificantVersion.Parse(Required(root, "ModelVersion")),
                EntryAssemblyName = Required(root, "EntryAssemblyName"),
                CertificateStore = (CertificateStore)Enum.Parse(typeof(CertificateStore), (string)root.Attribute("CertificateStore") ?? "Default", true)
            };

            foreach (var certificate in root.Elements(root.Name.Namespace + "Certificate"))
            {
                var languages = ((string)certificate.Attribute("Languages") ?? string.Empty)
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(name => Languages.TryConvertToEnum(name.Trim(), out var language)
                        ? language
                        : throw new InvalidOperationException($"Unknown certificate language '{name}'."));
                manifest.Certificates.Add(new CertificateInfo(Required(certificate, "Code"), languages));
            }

            return manifest;
        }

        private static string Required(XElement element, string name)
        {
            var value = (string)element.Attribute(name);
            if (string.IsNullOrEmpty(value))
                throw new InvalidOperationException($"The printout manifest has no {name}.");
            return value;
        }
    }
}
