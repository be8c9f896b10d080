/*
 * Maps the Office 2013 theme style saved in a user's settings to a hex accent color string. The
 * settings are looked up by the user's key, and any missing piece falls back to one default color.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiOffice2013Themes;

namespace Stimulsoft.Server
{
    internal class StiThemeLoader
    {
        #region Methods

        public static string GetThemeColor(StiUser user)
		{
		    // A null user gives null rather than the default color.
		    return user == null ? null : GetThemeColor(user.Key);
		}

		public static string GetThemeColor(string userKey)
		{
			// The key is validated first, so an invalid key skips the settings lookup and yields
			// the default.
			var userSettings = StiKeyHelper.IsKey(userKey) ? StiUserSettingsStorages.Table.Get(userKey) : null;
			if (userSettings != null)
			{
				var theme = userSettings.Theme as Theme;
				if (theme != null)
				{
					switch ((StiOffice2013ThemeStyle)theme.Style)
					{
						case StiOffice2013ThemeStyle.Blue:
							return "#19478a";

						case StiOffice2013ThemeStyle.Browny:
							return "#912c2f";

						case StiOffice2013ThemeStyle.DarkGreen:
							return "#0b6433";

						case StiOffice2013ThemeStyle.Orange:
							return "#b73a1c";

						case StiOffice2013ThemeStyle.DarkOrange:
							return "#b73a1c";

						case StiOffice2013ThemeStyle.Green:
							return "#23645c";

						case StiOffice2013ThemeStyle.Purple:
							return "#6d3069";
					}
				}
			}

			// Returned when there are no settings, the theme is not a Theme, or the style matches
			// no case. The value is the same as the Green case.
			return "#23645c";
		}

        #endregion
    }
}
