/*
 * Builds a display name from a user's first and last names, joined by one space.
 */
namespace Stimulsoft.Base.Server
{
	public static class StiAccountUserHelper
	{
		public static string GetFriendlyName(IStiAccountUser user)
		{
			if (user == null)
				return string.Empty;

			var name = string.Empty;

			if (!string.IsNullOrEmpty(user?.FirstName))
				name = user.FirstName;

			if (!string.IsNullOrEmpty(user?.LastName))
				name += " " + user.LastName;

			// Trim drops the leading space left when only a last name is present, so " " plus the
			// last name becomes just the last name; with neither name set, the result is empty.
			return name.Trim();
		}
	}
}
