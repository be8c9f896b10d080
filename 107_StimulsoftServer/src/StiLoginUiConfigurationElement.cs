/*
 * Maps the loginUi element's showSignUp attribute to a bool that reads true unless the
 * configuration sets it to false.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiLoginUiConfigurationElement : ConfigurationElement
    {
        #region Properties
        [ConfigurationProperty("showSignUp", DefaultValue = true)]
        public bool ShowSignUp
        {
            get
            {
                return (bool)base["showSignUp"];
            }
            set
            {
                base["showSignUp"] = value;
            }
        }
        #endregion
    }
}
