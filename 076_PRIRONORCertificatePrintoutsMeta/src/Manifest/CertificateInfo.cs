using System.Collections.Generic;
using PRIRONOR.Certificates;

namespace PRIRONOR.CertificatePrintouts.MetaInfo.Manifest
{
    /// <summary>
    /// A certificate that a printout package prints: its code and the languages it is printed in.
    /// </summary>
    public class CertificateInfo
    {
        public CertificateInfo(string code, IEnumerable<CertificateLanguage> languages)
        {
            Code = code;
            Languages = new List<CertificateLanguage>(languages);
        }

        public string Code { get; }

        public IList<CertificateLanguage> Languages { get; }
    }
}
