using System;
using System.Text;
using System.Security.Cryptography;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Base64 round trip over UTF-8, so Encode followed by DecodeString returns the original text,
    /// including non-ASCII characters.
    /// </summary>
    internal static class StiEncodingHelper
    {
        /// <summary>
        /// Decodes a base64 string to UTF-8 text.
        /// </summary>
        public static string DecodeString(string xml)
        {
            // Convert.FromBase64String throws FormatException on invalid base64 and
            // ArgumentNullException on null.
            return Encoding.UTF8.GetString(Convert.FromBase64String(xml));
        }

        #region Encode
        /// <summary>
        /// Encodes UTF-8 text as a base64 string.
        /// </summary>
        public static string Encode(string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            return Convert.ToBase64String(bytes);
        }
        #endregion
    }
}
