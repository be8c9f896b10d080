using System.Linq;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Checks of lists of strings (the addresses of a mailing): a list is blank when it is null or holds no text.
    /// </summary>
    internal static class StiArrayExt
    {
        internal static bool IsNullOrWhiteSpace(this string[] values)
        {
            return values == null || values.All(string.IsNullOrWhiteSpace);
        }
    }
}
