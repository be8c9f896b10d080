/*
 * Reads, replaces and removes key=value segments of a connection string split on semicolons and
 * commas. Keys are matched case-insensitively by prefix, so the first segment that begins with the
 * key text is the one read or dropped. The writing methods rejoin the kept segments with
 * semicolons only, so any commas become semicolons.
 */
using System;
using System.Linq;

namespace Stimulsoft.Base.Data.Connectors
{
    internal static class StiConnectionStringHelper
    {
        internal static string GetConnectionStringKey(string connectionString, string key, char[] separator = null)
        {
            if (string.IsNullOrWhiteSpace(connectionString)) return null;

            separator = separator ?? [';', ','];

            var keys = connectionString.Split(separator);
            var stringKey = keys.FirstOrDefault(s => s.ToLowerInvariant().StartsWith(key.ToLowerInvariant()));
            if (stringKey == null) return null;

            int idIndex = stringKey.IndexOf('=');

            var array = stringKey.Split('=');
            if (array.Length < 2) return null;

            // The value is everything after the first '=', so "Password=a=b" yields "a=b"; the
            // split check above only guarantees that an '=' exists.
            string keyValue = stringKey.Substring(idIndex + 1, stringKey.Length - idIndex - 1);
            // One pair of surrounding double quotes is stripped, so a quoted value comes back
            // without them.
            if (keyValue.Length >= 2 && keyValue.StartsWith("\"") && keyValue.EndsWith("\""))
            {
                keyValue = keyValue.Substring(1, keyValue.Length - 2);
            }

            return keyValue;
        }

        /// <summary>
        /// Returns the first segment that holds no '=', or null when every segment has one.
        /// </summary>
        internal static string GetConnectionStringKey(string connectionString)
        {
            if (string.IsNullOrWhiteSpace(connectionString)) return null;

            var keys = connectionString.Split(';', ',');

            return keys.FirstOrDefault(s=> !s.Contains("="));
        }

        internal static string SetConnectionStringKey(string connectionString, string key, string value)
        {
            if (string.IsNullOrWhiteSpace(connectionString))
            {
                return key + "=" + value;
            }

            // Any existing segment starting with the key is dropped before the new pair is
            // appended at the end.
            var keys = connectionString.Split(';', ',').Where(s => !s.ToLowerInvariant().StartsWith(key.ToLowerInvariant()));
            return string.Join(";", keys) + ";" + key + "=" + value;
        }

        internal static string RemoveConnectionStringKey(string connectionString, string key)
        {
            if (string.IsNullOrWhiteSpace(connectionString)) return connectionString;

            var keys = connectionString.Split(';', ',').Where(s => !s.ToLowerInvariant().StartsWith(key.ToLowerInvariant()));

            return string.Join(";", keys);
        }
    }
}
