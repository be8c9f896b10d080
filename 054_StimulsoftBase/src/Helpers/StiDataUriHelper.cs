using System;
using System.Net;
using System.Text;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Reads "data:" URIs (RFC 2397), which carry their content inside the URI.
    /// </summary>
    public static class StiDataUriHelper
    {
        #region Methods
        public static bool IsDataUri(string url)
        {
            return url != null && url.TrimStart().StartsWith("data:", StringComparison.OrdinalIgnoreCase) && url.IndexOf(',') > 0;
        }

        /// <summary>
        /// Returns the content of a data URI: Base64-decoded when the URI says ";base64",
        /// otherwise the URL-decoded text in UTF-8. A URI that is no data URI gives null.
        /// </summary>
        public static byte[] GetBytes(string url)
        {
            if (!IsDataUri(url)) return null;

            url = url.Trim();
            var comma = url.IndexOf(',');
            var header = url.Substring(5, comma - 5);
            var data = url.Substring(comma + 1);

            if (header.EndsWith(";base64", StringComparison.OrdinalIgnoreCase))
                return Convert.FromBase64String(Uri.UnescapeDataString(data));

            return Encoding.UTF8.GetBytes(WebUtility.UrlDecode(data));
        }
        #endregion
    }
}
