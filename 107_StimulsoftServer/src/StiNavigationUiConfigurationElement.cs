/*
 * Reads seven bool switches from the navigationUi element, each kept in the base property bag
 * under its attribute name and each defaulting to true. With no navigationUi element in the
 * configuration, every switch reads true; only an attribute set to false turns one off. Attribute
 * text other than true or false makes the section fail to load rather than falling back to the
 * default.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiNavigationUiConfigurationElement : ConfigurationElement
    {
        #region Properties
        /// <summary>
        /// The getter and setter share the literal showNew; renaming the attribute means changing
        /// the ConfigurationProperty name and both indexer keys together.
        /// </summary>
        [ConfigurationProperty("showNew", DefaultValue = true)]
        public bool ShowNew
        {
            get
            {
                return (bool)base["showNew"];
            }
            set
            {
                base["showNew"] = value;
            }
        }

        [ConfigurationProperty("showAllElements", DefaultValue = true)]
        public bool ShowAllElements
        {
            get
            {
                return (bool)base["showAllElements"];
            }
            set
            {
                base["showAllElements"] = value;
            }
        }

        [ConfigurationProperty("showReports", DefaultValue = true)]
        public bool ShowReports
        {
            get
            {
                return (bool)base["showReports"];
            }
            set
            {
                base["showReports"] = value;
            }
        }

        [ConfigurationProperty("showData", DefaultValue = true)]
        public bool ShowData
        {
            get
            {
                return (bool)base["showData"];
            }
            set
            {
                base["showData"] = value;
            }
        }

        [ConfigurationProperty("showSystem", DefaultValue = true)]
        public bool ShowSystem
        {
            get
            {
                return (bool)base["showSystem"];
            }
            set
            {
                base["showSystem"] = value;
            }
        }

        [ConfigurationProperty("showSchedulers", DefaultValue = true)]
        public bool ShowSchedulers
        {
            get
            {
                return (bool)base["showSchedulers"];
            }
            set
            {
                base["showSchedulers"] = value;
            }
        }

        /// <summary>
        /// This is the last of the seven switches; like the rest, it never reads null because the
        /// declared default is supplied when the attribute is absent.
        /// </summary>
        [ConfigurationProperty("showUsers", DefaultValue = true)]
        public bool ShowUsers
        {
            get
            {
                return (bool)base["showUsers"];
            }
            set
            {
                base["showUsers"] = value;
            }
        }
        #endregion
    }
}
