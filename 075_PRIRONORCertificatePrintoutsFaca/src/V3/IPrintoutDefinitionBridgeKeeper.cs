using System.IO;
using System.Collections.Generic;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts.Facade.V3
{
    /// <summary>
    /// Version 3 generation contract, which adds the identity of the requesting user.
    /// </summary>
    public interface IPrintoutDefinitionBridgeKeeper
    {
        CertificatePrintoutGenerationResult Generate(string dataPath, string certificateCode, string lang, Stream outputStream, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture = null);
    }
}
