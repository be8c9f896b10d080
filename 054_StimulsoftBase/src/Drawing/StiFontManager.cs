using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Stimulsoft.Base.Drawing
{
    #region StiFontManager

    /// <summary>
    /// Picks a font family able to render a character that the base family lacks, using the system
    /// font fallback (DirectWrite on Windows; other platforms get no fallback). Only called
    /// with code points that the base family reported as missing.
    /// </summary>
    internal static class StiFontManager
    {
        #region Fields

        private static readonly object syncRoot = new object();
        private static readonly Dictionary<string, Dictionary<int, int>> resultCache = new Dictionary<string, Dictionary<int, int>>();

        /// <summary>Ordered list of font family names shared with StiTextBlockAlgorithm.
        /// Index 0 (default font) is null. Never cleared during the lifetime of the process.</summary>
        internal static readonly List<string> FontNames = new List<string>() { null };

        #endregion

        #region Methods

        /// <summary>
        /// Returns an index into FontNames, 0 meaning no substitute. Results are cached per key and
        /// code point, including misses.
        /// </summary>
        public static int MatchCharacter(
            string baseFamily,
            bool bold,
            bool italic,
            string language,
            int codePoint,
            string key = null)
        {
            // Callers may pass a precomputed key from BuildKey to avoid building the string on
            // every character.
            if (key == null)
                key = BuildKey(baseFamily, bold, italic, language);

            Dictionary<int, int> byCodePoint;
            lock (syncRoot)
            {
                if (resultCache.TryGetValue(key, out byCodePoint) && byCodePoint.TryGetValue(codePoint, out var cached))
                    return cached;
            }

            // Runs outside the lock, so two threads may resolve the same character at once; the
            // later write gives the same result.
            var familyName = MatchCharacterCore(baseFamily, bold, italic, language, codePoint);

            var index = 0;
            if (!string.IsNullOrWhiteSpace(familyName))
            {
                // FontNames is changed here under syncRoot, so the add is guarded against
                // concurrent callers.
                lock (syncRoot)
                {
                    index = FontNames.IndexOf(familyName);
                    if (index < 0)
                    {
                        FontNames.Add(familyName);
                        index = FontNames.Count - 1;
                    }
                }
            }

            lock (syncRoot)
            {
                // byCodePoint is the dictionary read earlier; if another thread created the key
                // meanwhile, the else branch replaces its dictionary.
                if (byCodePoint != null)
                    byCodePoint[codePoint] = index;
                else
                    resultCache[key] = new Dictionary<int, int>() { [codePoint] = index };
            }

            return index;
        }

        private static string MatchCharacterCore(string baseFamily, bool bold, bool italic, string language, int codePoint)
        {
            if (IsWindows())
                return StiDirectWriteFontFallback.MatchCharacter(baseFamily, bold, italic, language, codePoint);

            return null;
        }
        internal static string BuildKey(string baseFamily, bool bold, bool italic, string language)
        {
            // Bit flags: bold 1, italic 2, so bold italic Arial with "en-us" gives
            // "Arial|3|en-us".
            var boldItalic = (bold ? 1 : 0) | (italic ? 2 : 0);
            return $"{baseFamily ?? string.Empty}|{boldItalic}|{language ?? string.Empty}";
        }

        private static bool IsWindows()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
        }

        private static bool IsLinux()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.Linux);
        }

        private static bool IsMacOS()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
        }

        #endregion
    }

    #endregion
}
