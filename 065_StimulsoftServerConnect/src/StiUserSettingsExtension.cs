/*
 * Saves user settings through the server connection they are registered with. Both save methods
 * are internal, so only this assembly can call them.
 */
using System;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiUserSettingsExtension
    {
        #region Methods
        public static StiServerConnection Connection(this StiUserSettings settings)
        {
            return StiServerConnection.GetConnection(settings);
        }
        internal async static Task<StiUserSettings> SaveAsync(this StiUserSettings settings)
        {
            var result = await Task.Run(() => { return settings.Save(); });
            return result;
        }
        internal static StiUserSettings Save(this StiUserSettings settings)
        {
            var commandResult = new Objects.StiUserCommands.SaveSettings
            {
                Settings = settings
            };

            // IsStored is set only after the SaveSettings command returns without throwing, and
            // the command result itself is ignored.
            settings.Connection().RunCommand(commandResult);
            settings.IsStored = true;

            return settings;
        }
        #endregion
    }
}
