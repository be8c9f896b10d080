/*
 * Looks up a typed setting by collection and name for a given user identity.
 */
namespace PRIRONOR.CertificatePrintouts.Common.Facade
{
  public interface IContractPrintoutSettingsProvider
  {
    T GetSettingValue<T>(string settingCollection, string settingName, IContractPrintoutUserIdentity userIdentity);
  }
}
