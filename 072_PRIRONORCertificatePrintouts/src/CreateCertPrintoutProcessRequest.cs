using System.Collections.Generic;
using System.IO;
using PRIRONOR.Certificates;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts
{
    /// <summary>
    /// Request to create a CertificatePrintout
    /// </summary>
    /// <remarks>
    /// DataPath is used when the 'Database' column contains the location of your cerfificate templates
    /// Can be left as is or explicitly set when using certificate templates in a SQL database.
    /// </remarks>
    public class CreateCertPrintoutProcessRequest
    {
        /// <summary>
        /// AdditionalData starts as an empty dictionary.
        /// </summary>
        public CreateCertPrintoutProcessRequest()
        {
        }

        /// <summary>
        /// Entries are added to this request's own dictionary, so later changes to the caller's
        /// dictionary do not show here. The values are shared, not cloned. A null argument leaves
        /// AdditionalData empty.
        /// </summary>
        public CreateCertPrintoutProcessRequest(IDictionary<string, object> additionalData)
        {
            additionalData.CopyTo(AdditionalData);
        }

        /// <summary>
        /// Type of the Certificate
        /// </summary>
        /// <remarks> Provided by the CertificateType information property in your configured MetaInfo assembly. </remarks>
        public string CertificateType { get; set; }

        /// <summary>
        /// DataPath used when the 'Database' column contains the location of your cerfificate templates
        /// Can be left as is or explicitly set when using certificate templates in a SQL database.
        /// </summary>
        public string DataPath { get; set; }

        /// <summary>
        /// Language of the certificate
        /// </summary>
        /// <remarks>Provided by the SupportedLanguages information property in your configured MetaInfo assembly.</remarks>
        public CertificateLanguage Language { get; set; }

        /// <summary>
        /// Output Stream of the pdf.
        /// </summary>
        public Stream OutputStream { get; set; }

        /// <summary>
        /// Gets addtional data for the translation and custom printout rendering process.
        /// </summary>
        public IDictionary<string, object> AdditionalData { get; } = new Dictionary<string, object>();

        /// <summary>
        /// The CultureName to be used by the certificate generation process.
        /// </summary>
        public string CultureName { get; set; }

        /// <summary>
        /// Create a CreateCertPrintoutProcessRequest instance, using the data contract for version independency.
        /// </summary>
        public static CreateCertPrintoutProcessRequest CreateFrom<T>(T request) where T : CreateCertPrintoutProcessForInfoRequest
        {
            // Only the request itself is checked. A null CertificatePrintoutInfo cannot occur
            // because it is a struct.
            if (request == null)
            {
                throw new System.ArgumentNullException("request");
            }
            // Only CertificateType is taken from CertificatePrintoutInfo; the printout version and
            // supported languages are dropped. Going back needs the info passed to
            // CreateCertPrintoutProcessForInfoRequest.CreateFrom.
            return new CreateCertPrintoutProcessRequest(request.AdditionalData)
            {
                CertificateType = request.CertificatePrintoutInfo.CertificateType,
                Language = request.Language,
                OutputStream = request.OutputStream,
                DataPath = request.DataPath,
                CultureName = request.CultureName
            };
        }
    }
}
