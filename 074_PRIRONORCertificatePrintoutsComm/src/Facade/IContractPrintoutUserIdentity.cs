/*
 * User identity with a Guid and user id that must implement ISerializable.
 */
using System;
using System.Runtime.Serialization;

namespace PRIRONOR.CertificatePrintouts.Common.Facade
{
  public interface IContractPrintoutUserIdentity: ISerializable
  {
    Guid Id { get; }

    string UserId { get; }
  }
}
