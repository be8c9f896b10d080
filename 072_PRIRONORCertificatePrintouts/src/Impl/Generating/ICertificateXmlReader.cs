/*
 * Reads the data model version from a certificate XML reader.
 */
using System.Xml;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Impl.Generating
{
    public interface ICertificateXmlReader
    {
        SignificantVersion ReadModelVersion(XmlReader reader);
    }
}
