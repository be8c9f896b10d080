using System.IO;

namespace PRIRONOR.CertificatePrintouts.MetaInfo.Manifest
{
    /// <summary>
    /// Reads a printout package's manifest.
    /// </summary>
    public interface IManifestReader
    {
        PrintoutManifest ReadManifest(Stream stream);
    }
}
