using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Builds addresses from their parts.
    /// </summary>
    public static class StiUrl
    {
        /// <summary>
        /// Joins the parts with single slashes; empty parts are skipped.
        /// </summary>
        public static string Combine(params string[] parts)
        {
            var items = parts.Where(p => !string.IsNullOrEmpty(p)).Select((p, i) => i == 0 ? p.TrimEnd('/') : p.Trim('/'));
            return string.Join("/", items);
        }
    }
}
