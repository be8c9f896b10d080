/*
 * Serializable identity pairing a user id string with a Guid. The one-argument constructor
 * generates a fresh Guid, so two identities for the same user differ unless the Guid is passed in.
 * GetObjectData and the protected constructor form a pair: both use the field names "Id" and
 * "UserId". ToString returns only UserId.
 */
using System;
using System.Runtime.Serialization;

namespace PRIRONOR.CertificatePrintouts.Common.Facade
{
  [Serializable]
  public class BaseContractUserIdentity : IContractPrintoutUserIdentity
  {
    public BaseContractUserIdentity(string userId)
    {
      UserId = userId;
      Id = Guid.NewGuid();
    }

    public BaseContractUserIdentity(string userId, Guid id)
    {
      UserId = userId;
      Id = id;
    }

    protected BaseContractUserIdentity(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }
      // Key names must match those written in GetObjectData.
      Id = (Guid)info.GetValue("Id", typeof(Guid));
      UserId = (string)info.GetValue("UserId", typeof(string));
    }

    public override string ToString()
    {
      return UserId;
    }

    public Guid Id { get; private set; }

    public string UserId { get; private set; }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }
      // Across app domains the serialized type is forced to this base class, so a derived instance
      // arrives as BaseContractUserIdentity.
      if (context.State == StreamingContextStates.CrossAppDomain)
      {
        info.SetType(typeof(BaseContractUserIdentity));
      }
      info.AddValue("Id", Id, typeof(Guid));
      info.AddValue("UserId", UserId, typeof(string));
    }
  }
}
