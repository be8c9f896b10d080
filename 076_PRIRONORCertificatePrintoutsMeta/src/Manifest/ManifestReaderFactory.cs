namespace PRIRONOR.CertificatePrintouts.MetaInfo.Manifest
{
    /// <summary>
    /// The manifest formats known: "1" (also a manifest that names none).
    /// </summary>
    public class ManifestReaderFactory : IManifestReaderFactory
    {
        public IManifestReader GetReader(string formatVersion)
        {
            return string.IsNullOrEmpty(formatVersion) || formatVersion == "1" ? new XmlManifestReader() : null;
        }
    }
}
