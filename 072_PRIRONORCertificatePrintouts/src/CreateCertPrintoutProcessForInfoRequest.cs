using System.Collections.Generic;
using System.IO;
using PRIRONOR.Certificates;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts
{
    /// <summary>
    /// Counterpart of CreateCertPrintoutProcessRequest that carries the full
    /// CertificatePrintoutInfo instead of only the certificate type. The two convert into each
    /// other through their CreateFrom methods.
    /// </summary>
    public class CreateCertPrintoutProcessForInfoRequest
    {
        public CreateCertPrintoutProcessForInfoRequest()
        {
        }

        /// <summary>
        /// Entries are copied into this request's own dictionary, and the values are shared. A null
        /// argument leaves it empty.
        /// </summary>
        public CreateCertPrintoutProcessForInfoRequest(IDictionary<string, object> additionalData)
        {
            additionalData.CopyTo(AdditionalData);
        }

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
        /// The CertificatePrintoutInfo
        /// </summary>
        public CertificatePrintoutInfo CertificatePrintoutInfo { get; set; }

        /// <summary>
        /// The CultureName to be used by the certificate generation process.
        /// </summary>
        public string CultureName { get; set; }

        /// <summary>
        /// The certificate type comes only from printoutInfo, and request.CertificateType is not
        /// read. The caller must pass the info that matches the request.
        /// </summary>
        public static CreateCertPrintoutProcessForInfoRequest CreateFrom<T>(T request, CertificatePrintoutInfo printoutInfo) where T : CreateCertPrintoutProcessRequest
        {
            if (request == null)
            {
                throw new System.ArgumentNullException("request");
            }
            return new CreateCertPrintoutProcessForInfoRequest(request.AdditionalData)
                       {
                           Language = request.Language,
                           OutputStream = request.OutputStream,
                           DataPath = request.DataPath,
                           CertificatePrintoutInfo = printoutInfo,
                           CultureName = request.CultureName
                       };
        }
    }
}
