/*
 * True when the array is null or empty, or when it holds only null, empty or whitespace strings.
 */
using System.Linq;
namespace Stimulsoft.Server.Objects
{
    internal static class StringArray
    {
        internal static bool IsNullOrWhiteSpace(string[] strs)
        {
            return strs == null || strs.All(string.IsNullOrWhiteSpace);
        }
    }
}
