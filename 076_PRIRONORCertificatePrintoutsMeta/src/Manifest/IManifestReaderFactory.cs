namespace PRIRONOR.CertificatePrintouts.MetaInfo.Manifest
{
    /// <summary>
    /// Gives the reader of a manifest's format version (the root's FormatVersion attribute); null for an unknown one.
    /// </summary>
    public interface IManifestReaderFactory
    {
        IManifestReader GetReader(string formatVersion);
    }
}
