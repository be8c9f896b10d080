/*
 * Serializable snapshot of IPrintoutSettings. FromPrintoutSettings copies the three values from
 * any implementation, for example a dictionary adapter, into a plain object that serialization can
 * carry. GetObjectData and the protected deserialization constructor must use the same three key
 * names. Setters are private, so outside code cannot change a copy after it is made.
 */
using System;
using System.Runtime.Serialization;
using PRIRONOR.CertificatePrintouts.Common.Config;

namespace PRIRONOR.CertificatePrintouts.Common.Facade
{
  [Serializable]
  public class BasePrintoutSettings : IPrintoutSettings, ISerializable
  {
    /// <summary>
    /// Protected, so outside code obtains instances only through FromPrintoutSettings or a
    /// subclass.
    /// </summary>
    protected BasePrintoutSettings()
    {
    }

    protected BasePrintoutSettings(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }
      // Null values round-trip as null, keeping "not set" distinct from false or zero.
      SettingsCacheEnabled = (bool?)info.GetValue("SettingsCacheEnabled", typeof(bool?));
      SettingsCacheDuration = (TimeSpan?)info.GetValue("SettingsCacheDuration", typeof(TimeSpan?));
      SynchronizeAsyncCallsEnabled = (bool?)info.GetValue("SynchronizeAsyncCallsEnabled", typeof(bool?));
    }

    public bool? SettingsCacheEnabled { get; private set; }

    public TimeSpan? SettingsCacheDuration { get; private set; }

    public bool? SynchronizeAsyncCallsEnabled { get; private set; }

    public static IPrintoutSettings FromPrintoutSettings(IPrintoutSettings settings)
    {
      if (settings == null)
      {
        throw new ArgumentNullException("settings");
      }
      // Each property is read once at call time; later changes in the source are not reflected in
      // the copy.
      return new BasePrintoutSettings() { SettingsCacheDuration = settings.SettingsCacheDuration, SettingsCacheEnabled = settings.SettingsCacheEnabled, SynchronizeAsyncCallsEnabled = settings.SynchronizeAsyncCallsEnabled };
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }
      if (context.State == StreamingContextStates.CrossAppDomain)
      {
        // Forcing the base type across app domains means fields added by a subclass are not
        // carried over.
        info.SetType(typeof(BasePrintoutSettings));
      }
      info.AddValue("SettingsCacheEnabled", SettingsCacheEnabled, typeof(bool?));
      info.AddValue("SettingsCacheDuration", SettingsCacheDuration, typeof(TimeSpan?));
      info.AddValue("SynchronizeAsyncCallsEnabled", SynchronizeAsyncCallsEnabled, typeof(bool?));
    }
  }
}
