/*
 * Builds the document's XMP metadata packet and wraps it in a PDF stream object of type /Metadata.
 * Save writes the XML into a separate byte list first. Its length is known only after that, so it
 * can go into /Length before the stream data is copied in. Dates come from Document.Date, tool and
 * producer names come from Document.Producer, and title and description both come from
 * Document.Subject. The PdfA1, PdfA2 and PdfA3 flags each add a pdfaid block. Each call generates
 * a new GUID for the document and instance IDs.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Text;
using System;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// Uses StiPdfDocumentObject, so Save reads settings through Document and writes under its own
    /// ID.
    /// </summary>
    internal class StiPdfMetadata : StiPdfDocumentObject
    {
        #region Methods
        /// <summary>
        /// Returns the finished object's bytes and records their count in StartByte.
        /// </summary>
        internal List<byte> Save()
        {
            // These three bytes are decoded as UTF-8 into the string that fills the begin
            // attribute of the xpacket header.
            var utf8Encoder = new byte[] { 0xef, 0xbb, 0xbf };
            var metaData = Encoding.UTF8.GetString(utf8Encoder);

            // One formatted date fills ModifyDate, CreateDate and MetadataDate, so all three
            // always match.
            string metaDate = StiPdfUtils.GetDateForMetaData(Document.Date);
            // A single GUID is used for both DocumentID and InstanceID. It is new on every call,
            // so saving twice yields different IDs.
            string directionId = System.Guid.NewGuid().ToString();

            // Holds the XML alone, kept apart from result so its byte count can become the stream
            // /Length.
            var metadata = new List<byte>();
            var result = new List<byte>();

            StiPdfUtils.AddTextLine("<?xpacket begin=\"" + metaData + "\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>", metadata);
            StiPdfUtils.AddTextLine("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\" x:xmptk=\"Adobe XMP Core 4.0-c316 44.253921, Sun Oct 01 2006 17:14:39\">", metadata);
            StiPdfUtils.AddTextLine("  <rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">", metadata);
            StiPdfUtils.AddTextLine("    <rdf:Description rdf:about=\"\" xmlns:xap=\"http://ns.adobe.com/xap/1.0/\">", metadata);
            StiPdfUtils.AddTextLine("      <xap:ModifyDate>" + metaDate + "</xap:ModifyDate>", metadata);
            StiPdfUtils.AddTextLine("      <xap:CreateDate>" + metaDate + "</xap:CreateDate>", metadata);
            StiPdfUtils.AddTextLine("      <xap:MetadataDate>" + metaDate + "</xap:MetadataDate>", metadata);
            // Producer and Subject are XML-escaped, so characters such as < or & in them keep the
            // packet well formed.
            StiPdfUtils.AddTextLine("      <xap:CreatorTool>" + StiTextRenderer.ConvertSymbolsToTags(Document.Producer) + "</xap:CreatorTool>", metadata);
            StiPdfUtils.AddTextLine("    </rdf:Description>", metadata);
            StiPdfUtils.AddTextLine("    <rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\">", metadata);
            StiPdfUtils.AddTextLine("      <dc:format>application/pdf</dc:format>", metadata);
            StiPdfUtils.AddTextLine("      <dc:title>", metadata);
            StiPdfUtils.AddTextLine("        <rdf:Alt>", metadata);
            // The escaped Subject fills the default-language title. The same value is repeated as
            // the description below.
            StiPdfUtils.AddTextLine("          <rdf:li xml:lang=\"x-default\">" + StiTextRenderer.ConvertSymbolsToTags(Document.Subject) + "</rdf:li>", metadata);
            StiPdfUtils.AddTextLine("        </rdf:Alt>", metadata);
            StiPdfUtils.AddTextLine("      </dc:title>", metadata);
            StiPdfUtils.AddTextLine("      <dc:description>", metadata);
            StiPdfUtils.AddTextLine("        <rdf:Alt>", metadata);
            StiPdfUtils.AddTextLine("          <rdf:li xml:lang=\"x-default\">" + StiTextRenderer.ConvertSymbolsToTags(Document.Subject) + "</rdf:li>", metadata);
            StiPdfUtils.AddTextLine("        </rdf:Alt>", metadata);
            StiPdfUtils.AddTextLine("      </dc:description>", metadata);
            StiPdfUtils.AddTextLine("      <dc:creator>", metadata);
            // Creator and subject are written as empty containers.
            StiPdfUtils.AddTextLine("        <rdf:Seq />", metadata);
            StiPdfUtils.AddTextLine("      </dc:creator>", metadata);
            StiPdfUtils.AddTextLine("      <dc:subject>", metadata);
            StiPdfUtils.AddTextLine("        <rdf:Bag />", metadata);
            StiPdfUtils.AddTextLine("      </dc:subject>", metadata);
            StiPdfUtils.AddTextLine("    </rdf:Description>", metadata);
            StiPdfUtils.AddTextLine("    <rdf:Description rdf:about=\"\" xmlns:xapMM=\"http://ns.adobe.com/xap/1.0/mm/\">", metadata);
            StiPdfUtils.AddTextLine("      <xapMM:DocumentID>uuid:" + directionId + "</xapMM:DocumentID>", metadata);
            StiPdfUtils.AddTextLine("      <xapMM:InstanceID>uuid:" + directionId + "</xapMM:InstanceID>", metadata);
            StiPdfUtils.AddTextLine("    </rdf:Description>", metadata);
            StiPdfUtils.AddTextLine("    <rdf:Description rdf:about=\"\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\" xmlns:pdfx=\"http://ns.adobe.com/pdf/1.3/\">", metadata);
            StiPdfUtils.AddTextLine("      <pdf:Producer>" + StiTextRenderer.ConvertSymbolsToTags(Document.Producer) + "</pdf:Producer>", metadata);
            StiPdfUtils.AddTextLine("      <pdf:Keywords />", metadata);
            StiPdfUtils.AddTextLine("    </rdf:Description>", metadata);

            #region PdfA1
            // Each set flag adds its own pdfaid block naming part 1, 2 or 3, always with
            // conformance level A.
            if (Document.PdfA1)
            {
                StiPdfUtils.AddTextLine("    <rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">", metadata);
                StiPdfUtils.AddTextLine("      <pdfaid:part>1</pdfaid:part>", metadata);
                StiPdfUtils.AddTextLine("      <pdfaid:conformance>A</pdfaid:conformance>", metadata);
                StiPdfUtils.AddTextLine("    </rdf:Description>", metadata);
            }
            #endregion

            #region PdfA2
            if (Document.PdfA2)
            {
                StiPdfUtils.AddTextLine("    <rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">", metadata);
                StiPdfUtils.AddTextLine("      <pdfaid:part>2</pdfaid:part>", metadata);
                StiPdfUtils.AddTextLine("      <pdfaid:conformance>A</pdfaid:conformance>", metadata);
                StiPdfUtils.AddTextLine("    </rdf:Description>", metadata);
            }
            #endregion

            #region PdfA3
            if (Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("    <rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">", metadata);
                StiPdfUtils.AddTextLine("      <pdfaid:part>3</pdfaid:part>", metadata);
                StiPdfUtils.AddTextLine("      <pdfaid:conformance>A</pdfaid:conformance>", metadata);
                StiPdfUtils.AddTextLine("    </rdf:Description>", metadata);
            }
            #endregion

            StiPdfUtils.AddTextLine("  </rdf:RDF>", metadata);
            // The trailing spaces and blank lines pad the packet before the end marker. This gives
            // room to rewrite it in place, and end="w" marks it writable.
            StiPdfUtils.AddTextLine("</x:xmpmeta>                              ", metadata);
            StiPdfUtils.AddTextLine("                              ", metadata);
            StiPdfUtils.AddTextLine("                              ", metadata);
            StiPdfUtils.AddTextLine("                              ", metadata);
            StiPdfUtils.AddTextLine("                              ", metadata);
            StiPdfUtils.AddTextLine("", metadata);
            StiPdfUtils.AddTextLine("<?xpacket end=\"w\"?>", metadata);

            StiPdfUtils.AddStartObject(ID, result);
            StiPdfUtils.AddStart(result);
            StiPdfUtils.AddTextLine("/Type /Metadata", result);
            StiPdfUtils.AddTextLine("/Subtype /XML", result);
            // Counts only the XML bytes in metadata. The line break written after the data and
            // before endstream is not included.
            StiPdfUtils.AddTextLine("/Length " + metadata.Count, result);
            StiPdfUtils.AddEnd(result);
            StiPdfUtils.AddTextLine("stream", result);
            // Copies the prepared XML into the object after the stream keyword.
            result.AddRange(metadata);
            StiPdfUtils.AddTextLine("", result);
            StiPdfUtils.AddTextLine("endstream", result);

            StiPdfUtils.AddEndObject(result);

            // StartByte receives the total byte length of the serialized object, dictionary and
            // stream included.
            StartByte = result.Count;
            return result;
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Hands the document to the base class. Save reads every value from it when called.
        /// </summary>
        internal StiPdfMetadata(StiPdfDocument document)
            : base(document)
        {
        }
        #endregion
    }
}
