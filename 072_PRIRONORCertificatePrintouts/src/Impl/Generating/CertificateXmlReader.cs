/*
 * Extracts the certificate model version from a data XML reader. The modelVersion attribute in a
 * fixed namespace is read first from the root element. When it is missing or empty, the reader
 * scans forward to the first ReportXml element and reads the attribute from the next element after
 * it. The supplied reader is advanced and left wherever the search stopped, so it cannot be used
 * again to read the document from its start.
 */
using System;
using System.Xml;

using PRIRONOR.CertificatePrintouts.Impl.Logging;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Impl.Generating
{
    public class CertificateXmlReader : ICertificateXmlReader
    {
        private const string AttributeLocalName = "modelVersion";
        private const string Namespace = "http://www.certificates.example/em/certificate";

        private readonly INamedLogger _logger;

        public CertificateXmlReader(INamedLogger logger)
        {
            _logger = logger;
        }

        public SignificantVersion ReadModelVersion(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            if (_logger.IsDebugEnabled)
            {
                _logger.Debug("CertificateXmlReader: reading xml");
            }

            string modelVersion;
            // MoveToContent skips the declaration, comments and whitespace; an empty document, or
            // one whose first content is not an element, ends here with InvalidOperationException.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Both the local name and the namespace must match, so a modelVersion attribute
                // without that namespace is not seen.
                modelVersion = reader[AttributeLocalName, Namespace];
            }
            else
            {
                throw new InvalidOperationException("Xml  is incorrect. Unable to find root node.");
            }

            if (string.IsNullOrEmpty(modelVersion))
            {
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("CertificateXmlReader: modelVersion attribute missing or empty on root. Moving to ReportXml node.");
                }

                var miracalPlusModelVersion = GetVersionFromMiraCalPlusNode(reader);
                if (miracalPlusModelVersion == SignificantVersion.Empty && _logger.IsDebugEnabled)
                {
                    _logger.Debug("CertificateXmlReader: modelVersion attribute missing or empty in document. Returning Empty.");
                }

                return miracalPlusModelVersion;
            }

            if (_logger.IsDebugEnabled)
            {
                _logger.Debug("CertificateXmlReader: modelVersion extracted from xml: " + modelVersion);
            }

            return (SignificantVersion)modelVersion;
        }

        /// <summary>
        /// Only the first element after ReportXml in document order is inspected, which is its
        /// first child when it has one; if that element lacks the attribute the result is Empty,
        /// even when a later element carries it.
        /// </summary>
        private SignificantVersion GetVersionFromMiraCalPlusNode(XmlReader reader)
        {
            if (MoveReaderToReportNode(reader))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        var modelVersion = reader[AttributeLocalName, Namespace];
                        if (!string.IsNullOrEmpty(modelVersion))
                        {
                            return SignificantVersion.Parse(modelVersion);
                        }
                        return SignificantVersion.Empty;
                    }
                }
            }
            return SignificantVersion.Empty;
        }

        private static bool MoveReaderToReportNode(XmlReader reader)
        {
            while (reader.Read())
            {
                // Name is the qualified name, so a ReportXml element written with a prefix does
                // not match.
                if (reader.Name == "ReportXml" && reader.NodeType == XmlNodeType.Element)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
