/*
 * Exposes six bool switches from the mainUi element, each stored in the base property bag under
 * its attribute name and each defaulting to true. An absent mainUi element or attribute therefore
 * leaves every switch on, and only an explicit false turns one off. Getters unbox the stored
 * value, and the declared default keeps that value from being null.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiMainUiConfigurationElement : ConfigurationElement
    {
        #region Properties
        /// <summary>
        /// Each property below repeats this pattern; adding one needs a matching
        /// ConfigurationProperty name and indexer key, plus a DefaultValue of the same type.
        /// </summary>
        [ConfigurationProperty("showMore", DefaultValue = true)]
        public bool ShowMore
        {
            get
            {
                return (bool)base["showMore"];
            }
            set
            {
                base["showMore"] = value;
            }
        }

        [ConfigurationProperty("showVersions", DefaultValue = true)]
        public bool ShowVersions
        {
            get
            {
                return (bool)base["showVersions"];
            }
            set
            {
                base["showVersions"] = value;
            }
        }

        [ConfigurationProperty("showUsing", DefaultValue = true)]
        public bool ShowUsing
        {
            get
            {
                return (bool)base["showUsing"];
            }
            set
            {
                base["showUsing"] = value;
            }
        }

        [ConfigurationProperty("showAccessKey", DefaultValue = true)]
        public bool ShowAccessKey
        {
            get
            {
                return (bool)base["showAccessKey"];
            }
            set
            {
                base["showAccessKey"] = value;
            }
        }

        [ConfigurationProperty("showUpload", DefaultValue = true)]
        public bool ShowUpload
        {
            get
            {
                return (bool)base["showUpload"];
            }
            set
            {
                base["showUpload"] = value;
            }
        }

        [ConfigurationProperty("showDownload", DefaultValue = true)]
        public bool ShowDownload
        {
            get
            {
                return (bool)base["showDownload"];
            }
            set
            {
                base["showDownload"] = value;
            }
        }
        #endregion
    }
}
