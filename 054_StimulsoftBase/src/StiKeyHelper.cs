using System;
using System.Linq;
using System.Security.Cryptography;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Makes and checks the keys of objects: a key is a Guid written as 32 hex digits.
    /// </summary>
    public static class StiKeyHelper
    {
        #region Methods
        public static string GenerateKey()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Returns a random key of the given number of letters and digits.
        /// </summary>
        public static string GenerateShortKey(int size)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            var bytes = new byte[size];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return new string(bytes.Select(b => chars[b % chars.Length]).ToArray());
        }

        public static string GetOrGeneratedKey(this string key)
        {
            return IsEmptyKey(key) ? GenerateKey() : key;
        }

        public static bool IsEmptyKey(this string key)
        {
            return string.IsNullOrWhiteSpace(key);
        }

        public static bool IsKey(this string key)
        {
            return !IsEmptyKey(key);
        }

        /// <summary>
        /// False only for a malformed key: an empty key is not malformed (the callers check that a key is given apart,
        /// before or after this check), any other key must have the form GenerateKey makes.
        /// </summary>
        public static bool IsCorrectKey(this string key)
        {
            Guid guid;
            return IsEmptyKey(key) || Guid.TryParseExact(key, "N", out guid);
        }

        public static bool IsEqualKeys(string key1, string key2)
        {
            if (IsEmptyKey(key1) && IsEmptyKey(key2)) return true;

            return string.Equals(key1, key2, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
