using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The proxy that the program's web requests go through: the one set in the sign-in window's settings
    /// (kept in Proxy.json beside the account's files), else the system's.
    /// </summary>
    public static class StiProxy
    {
        #region class Settings
        public class Settings
        {
            public string Address { get; set; }

            public int Port { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }
        }
        #endregion

        #region Methods
        private static string GetSettingsPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "Proxy.json");
        }

        /// <summary>
        /// The saved settings; null where none are saved or the file cannot be read.
        /// </summary>
        public static Settings LoadProxySettings()
        {
            try
            {
                var path = GetSettingsPath();
                return File.Exists(path) ? JsonConvert.DeserializeObject<Settings>(File.ReadAllText(path)) : null;
            }
            catch
            {
                return null;
            }
        }

        public static void SaveProxySettings(Settings settings)
        {
            var path = GetSettingsPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(settings));
        }

        /// <summary>
        /// A proxy of the saved address (with its credentials where a user name is given); the system's proxy
        /// where no address is saved.
        /// </summary>
        public static IWebProxy GetProxy()
        {
            var settings = LoadProxySettings();
            if (string.IsNullOrWhiteSpace(settings?.Address))
                return WebRequest.DefaultWebProxy;

            var proxy = settings.Port == 0 ? new WebProxy(settings.Address) : new WebProxy(settings.Address, settings.Port);
            if (!string.IsNullOrEmpty(settings.UserName))
                proxy.Credentials = new NetworkCredential(settings.UserName, settings.Password);

            return proxy;
        }
        #endregion
    }
}
