using System;
using System.IO;
using System.Xml.Linq;

namespace PRIRONOR.CertificatePrintouts.MetaInfo.Manifest
{
    /// <summary>
    /// Reads a manifest with the reader of its format version, which the factory gives.
    /// </summary>
    public class ManifestReaderManager : IManifestReader
    {
        private readonly IManifestReaderFactory factory;

        public ManifestReaderManager(IManifestReaderFactory factory)
        {
            this.factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        public PrintoutManifest ReadManifest(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;
            var formatVersion = (string)XDocument.Load(buffer).Root?.Attribute("FormatVersion");

            var reader = factory.GetReader(formatVersion)
                ?? throw new InvalidOperationException($"Unknown printout manifest format '{formatVersion}'.");
            buffer.Position = 0;
            return reader.ReadManifest(buffer);
        }
    }
}
