/*
 * Exposes the connectionTimeOut attribute as an int that reads 30 when absent; attribute text that
 * is not an integer makes the section fail to load.
 */
using System.Configuration;

namespace Stimulsoft.Server
{
    public class StiDataConfigurationElement : ConfigurationElement
    {
        #region Properties
        [ConfigurationProperty("connectionTimeOut", DefaultValue = 30)]
        public int ConnectionTimeOut
        {
            get
            {
                return (int)base["connectionTimeOut"];
            }
            set
            {
                base["connectionTimeOut"] = value;
            }
        }
        #endregion
    }
}
