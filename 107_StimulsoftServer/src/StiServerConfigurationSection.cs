/*
 * Defines the root configuration section, which groups the server's settings into named child
 * elements with one typed property per element. Each getter reads the base property bag through
 * the this indexer and casts with as, so a stored value of another type yields null instead of
 * throwing. When a child element is missing from the XML, the framework still creates it with that
 * element type's declared defaults, so a read such as Log.AllowWriteToMonitor returns true without
 * a null check. A section obtained through ConfigurationManager.GetSection is read-only, so the
 * setters only work on a section opened for editing.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiServerConfigurationSection : ConfigurationSection
    {
        #region Properties
        /// <summary>
        /// Keys are element names and must match the ConfigurationProperty name exactly, including
        /// case, or the indexer looks up an undeclared property.
        /// </summary>
        [ConfigurationProperty("accounts")]
        public StiAccountsConfigurationElement Accounts
        {
            get
            {
                return this["accounts"] as StiAccountsConfigurationElement;
            }
            set
            {
                this["accounts"] = value;
            }
        }

        [ConfigurationProperty("data")]
        public StiDataConfigurationElement Data
        {
            get
            {
                return this["data"] as StiDataConfigurationElement;
            }
            set
            {
                this["data"] = value;
            }
        }

        [ConfigurationProperty("log")]
        public StiLogConfigurationElement Log
        {
            get
            {
                return this["log"] as StiLogConfigurationElement;
            }
            set
            {
                this["log"] = value;
            }
        }

        [ConfigurationProperty("loginUi")]
        public StiLoginUiConfigurationElement LoginUi
        {
            get
            {
                return this["loginUi"] as StiLoginUiConfigurationElement;
            }
            set
            {
                this["loginUi"] = value;
            }
        }

        [ConfigurationProperty("mainUi")]
        public StiMainUiConfigurationElement MainUi
        {
            get
            {
                return this["mainUi"] as StiMainUiConfigurationElement;
            }
            set
            {
                this["mainUi"] = value;
            }
        }

        [ConfigurationProperty("navigationUi")]
        public StiNavigationUiConfigurationElement NavigationUi
        {
            get
            {
                return this["navigationUi"] as StiNavigationUiConfigurationElement;
            }
            set
            {
                this["navigationUi"] = value;
            }
        }

        [ConfigurationProperty("reports")]
        public StiReportsConfigurationElement Reports
        {
            get
            {
                return this["reports"] as StiReportsConfigurationElement;
            }
            set
            {
                this["reports"] = value;
            }
        }

        [ConfigurationProperty("smtp")]
        public StiSmtpConfigurationElement Smtp
        {
            get
            {
                return this["smtp"] as StiSmtpConfigurationElement;
            }
            set
            {
                this["smtp"] = value;
            }
        }

        [ConfigurationProperty("storage")]
        public StiStorageConfigurationElement Storage
        {
            get
            {
                return this["storage"] as StiStorageConfigurationElement;
            }
            set
            {
                this["storage"] = value;
            }
        }

        /// <summary>
        /// Inside this class the name System refers to this property, so any reference to the
        /// System namespace here needs a global:: prefix.
        /// </summary>
        [ConfigurationProperty("system")]
        public StiSystemConfigurationElement System
        {
            get
            {
                return this["system"] as StiSystemConfigurationElement;
            }
            set
            {
                this["system"] = value;
            }
        }

        /// <summary>
        /// This property maps to the web element; as with every property here, the getter and
        /// setter use the same key as the ConfigurationProperty name.
        /// </summary>
        [ConfigurationProperty("web")]
        public DorlaRelConfigurationElement Web
        {
            get
            {
                return this["web"] as DorlaRelConfigurationElement;
            }
            set
            {
                this["web"] = value;
            }
        }
        #endregion
    }
}
