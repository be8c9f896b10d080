/*
 * Maps the activationByEmail attribute of the accounts element to a bool that reads false when
 * absent; the indexer key must match the attribute name exactly.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiAccountsConfigurationElement : ConfigurationElement
    {
        #region Properties
        [ConfigurationProperty("activationByEmail", DefaultValue = false)]
        public bool ActivationByEmail
        {
            get
            {
                return (bool)base["activationByEmail"];
            }
            set
            {
                base["activationByEmail"] = value;
            }
        }
        #endregion
    }
}
