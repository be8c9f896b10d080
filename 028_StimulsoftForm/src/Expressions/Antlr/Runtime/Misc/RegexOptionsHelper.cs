/*
 * Holds the RegexOptions.Compiled flag in a static readonly field that the static constructor sets
 * once.
 */
using System.Text.RegularExpressions;

namespace Stimulsoft.Form.Expressions.Antlr.Runtime.Misc
{
	internal static class RegexOptionsHelper
	{
		public static readonly RegexOptions Compiled;
		static RegexOptionsHelper()
		{
            Compiled = RegexOptions.Compiled;
		}
	}
}
