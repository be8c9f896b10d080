/*
 * V4 contract for generating a certificate printout into a stream. Unlike earlier versions, it
 * takes a CertificateStore storage type ahead of the data path, plus a user identity.
 */
using System.IO;
using System.Collections.Generic;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Facade.V4
{
    public interface IPrintoutDefinitionBridgeKeeper
    {
        CertificatePrintoutGenerationResult Generate(CertificateStore storageType, string dataPath, string certificateCode, string lang, Stream outputStream, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture = null);
    }
}
