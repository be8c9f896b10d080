/*
 * Read through a dictionary adapter; KeyPrefix makes keys such as "printout:SettingsCacheEnabled".
 */
using System;
using Castle.Components.DictionaryAdapter;

namespace PRIRONOR.CertificatePrintouts.Common.Config
{
  [KeyPrefix("printout:")]
  public interface IPrintoutSettings
  {
    bool? SettingsCacheEnabled { get; }

    TimeSpan? SettingsCacheDuration { get; }

    bool? SynchronizeAsyncCallsEnabled { get; }
  }
}
