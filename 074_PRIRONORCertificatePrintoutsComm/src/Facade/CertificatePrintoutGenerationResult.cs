/*
 * Serializable result holding named extra values; each stored value must itself be serializable.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.CertificatePrintouts.Common.Facade
{
  [Serializable]
  public class CertificatePrintoutGenerationResult
  {
    public IDictionary<string, object> AdditionalData { get; set; } 
  }
}
