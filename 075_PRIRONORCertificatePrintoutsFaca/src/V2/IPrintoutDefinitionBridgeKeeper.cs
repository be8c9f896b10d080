/*
 * Contract the V2 facade both implements and resolves from its container: generate one certificate
 * printout into the given stream and return the result.
 */
using System.IO;
using System.Collections.Generic;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts.Facade.V2
{
    public interface IPrintoutDefinitionBridgeKeeper
    {
        CertificatePrintoutGenerationResult Generate(string dataPath, string certificateCode, string lang, Stream outputStream, IDictionary<string, object> additionalData, string culture = null);
    }
}
