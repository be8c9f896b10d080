using System;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts.Bridge
{
    /// <summary>
    /// The host's settings provider as a printout package's domain calls it: it stays in the host's domain and hands each
    /// call to the provider it wraps.
    /// </summary>
    public class BaseContractPrintoutSettingsProvider : MarshalByRefObject, IContractPrintoutSettingsProvider
    {
        private readonly IContractPrintoutSettingsProvider inner;

        protected BaseContractPrintoutSettingsProvider(IContractPrintoutSettingsProvider inner)
        {
            this.inner = inner ?? throw new ArgumentNullException(nameof(inner));
        }

        /// <summary>
        /// The provider to hand to another domain (null stays null; one that crosses domains already is kept).
        /// </summary>
        public static IContractPrintoutSettingsProvider Wrap(IContractPrintoutSettingsProvider provider)
        {
            if (provider == null || provider is MarshalByRefObject)
                return provider;
            return new BaseContractPrintoutSettingsProvider(provider);
        }

        public override object InitializeLifetimeService() => null;

        public T GetSettingValue<T>(string settingCollection, string settingName, IContractPrintoutUserIdentity userIdentity)
        {
            return inner.GetSettingValue<T>(settingCollection, settingName, userIdentity);
        }
    }
}
