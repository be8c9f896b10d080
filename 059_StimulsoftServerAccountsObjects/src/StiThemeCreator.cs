/*
 * Builds a theme object from an ident, given directly or parsed case-insensitively by name; the
 * string overload returns null for empty or unparsable names, while the enum overload throws for
 * idents it does not list.
 */
using Stimulsoft.Server.Objects;
using System;
namespace Stimulsoft.Server.Accounts.Objects
{
	public static class StiThemeCreator
	{
		public static StiTheme New(string identName)
		{
			if (string.IsNullOrEmpty(identName))
			{
				return null;
			}
			StiThemeIdent ident;
			// Numeric strings also parse, so an unlisted number reaches the throw below.
			if (!Enum.TryParse<StiThemeIdent>(identName, true, out ident))
			{
				return null;
			}
			return StiThemeCreator.New(ident);
		}

		public static StiTheme New(StiThemeIdent ident)
		{
			switch (ident)
			{
			case StiThemeIdent.Office2013VeryDarkGray:
				return new StiOffice2013Themes.VeryDarkGray();
			case StiThemeIdent.Office2013White:
				return new StiOffice2013Themes.White();
			case StiThemeIdent.Office2013LightGray:
				return new StiOffice2013Themes.LightGray();
			case StiThemeIdent.Office2013DarkGray:
				return new StiOffice2013Themes.DarkGray();
			default:
				throw StiNotRecognizedException.Get(ident);
			}
		}
	}
}
