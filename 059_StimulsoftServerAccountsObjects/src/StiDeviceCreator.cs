/*
 * Builds a device object from an ident, given directly or parsed by name; the string overload
 * returns null for empty or unparsable names and passes parsed values on.
 */
using Stimulsoft.Server.Objects;
using System;
namespace Stimulsoft.Server.Accounts.Objects
{
	public static class StiDeviceCreator
	{
		public static StiDevice New(string identName)
		{
			if (string.IsNullOrEmpty(identName))
			{
				return null;
			}
			StiDeviceIdent ident;
			// Numeric strings also parse, so a number outside the listed cases throws below
			// instead of returning null.
			if (!Enum.TryParse<StiDeviceIdent>(identName, true, out ident))
			{
				return null;
			}
			return StiDeviceCreator.New(ident);
		}

		public static StiDevice New(StiDeviceIdent ident)
		{
			switch (ident)
			{
			case StiDeviceIdent.WebDevice:
				return new DorlaRelDevice();
			case StiDeviceIdent.WinDevice:
				return new StiWinDevice();
			case StiDeviceIdent.MonitorDevice:
				return new StiMonitorDevice();
			default:
				throw StiNotRecognizedException.Get(ident);
			}
		}
	}
}
