/*
 * A table of per-user settings whose record key is the user's key. It gives localization lookups
 * and background updates of the auto-detected localization. StiUsers.Delete removes a user's
 * record by passing the user key.
 */
#region Using

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

#endregion

namespace Stimulsoft.Server
{
    #region StiUserSettingsStorages

    internal class StiUserSettingsStorages : StiTable<StiUserSettings>
    {
        #region Fields

        private static StiUserSettingsStorages table;

        #endregion

        #region Properties

        public static StiUserSettingsStorages Table => table ?? (table = new StiUserSettingsStorages());

        public override string Name => "User-Settings";

        #endregion

        #region Methods

        /// <summary>
        /// An empty key returns "En" without a query. A missing record passes null on to
        /// StiUserSettings.GetLocalization.
        /// </summary>
        public string GetLocalization(string userKey)
        {
            if (StiKeyHelper.IsEmptyKey(userKey))
                return "En";

            var userSettings = Get(userKey);
            return StiUserSettings.GetLocalization(userSettings);
        }

        /// <summary>
        /// Runs on a thread-pool task and returns at once, so callers never wait for the save. A
        /// key with no settings record is skipped.
        /// </summary>
        internal void UpdateAutoLocalization(string key, string localization)
        {
            Task.Run(() =>
            {
                var settings = Get(key);
                if (settings == null) return;

                settings.AutoLocalization = localization;
                Save(settings);
            });
        }

        #endregion
    }

    #endregion
}
