/*
 * Accepts system role keys as they are and checks any other key with the general key rule.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
namespace Stimulsoft.Server.Accounts.Objects
{
	public static class StiRoleKeyHelper
	{
		public static bool IsCorrectRoleKey(string key)
		{
			if (StiRoleHelper.IsSystem(key))
			{
				return true;
			}
			return StiKeyHelper.IsCorrectKey(key);
		}
	}
}
