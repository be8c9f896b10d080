using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form;

/// <summary>
/// String helpers of the form library.
/// </summary>
internal static class StiStringExt
{
    /// <summary>
    /// The string itself when none of the others equals it, else the string with the smallest
    /// number appended that makes it unique ("TextBox", "TextBox1", "TextBox2"...).
    /// </summary>
    internal static string MakeUniqueString(this string value, IEnumerable<string> others)
    {
        var taken = new HashSet<string>(others.Where(other => other != null));
        if (!taken.Contains(value))
            return value;

        var index = 1;
        while (taken.Contains(value + index))
            index++;

        return value + index;
    }
}
