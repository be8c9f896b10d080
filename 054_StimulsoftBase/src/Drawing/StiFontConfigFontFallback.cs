/*
 * Finds, through libfontconfig, the family of an installed font that contains a given code point,
 * honouring the requested family, weight, slant and language. MatchCharacter builds a query
 * pattern, adds a one-character charset via AddCodePoint, runs fontconfig's substitution steps and
 * FcFontMatch. It accepts the match only when MatchCovers confirms that the glyph is present. The
 * fontconfig configuration is set up once and cached in static fields guarded by a lock. Family
 * names come back as UTF-8 pointers into the matched pattern and are copied out by PtrToStringUtf8
 * before that pattern is destroyed.
 */
using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Base.Drawing;

/// <summary>
/// Queries libfontconfig directly to pick a family that carries a missing
/// glyph.
/// </summary>
internal static class StiFontConfigFontFallback
{
    const string LibFontConfig = "libfontconfig.so.1";

    const string FcFamily = "family";
    const string FcWeight = "weight";
    const string FcSlant = "slant";
    const string FcCharSet = "charset";
    const string FcLang = "lang";

    /// <summary>
    /// Match kind passed to FcConfigSubstitute so that the configuration's pattern rules are
    /// applied to the query.
    /// </summary>
    const int FcMatchPattern = 0;

    const int FcResultMatch = 0;

    /// <summary>
    /// Values on fontconfig's weight and slant scales; only regular/bold and roman/italic are ever
    /// requested.
    /// </summary>
    const int FcWeightRegular = 80;
    const int FcWeightBold = 200;

    const int FcSlantRoman = 0;
    const int FcSlantItalic = 100;

    /// <summary>
    /// Cached once by GetConfig; stays zero when fontconfig failed to initialize, and every later
    /// lookup then returns null.
    /// </summary>
    static nint config;
    static bool initialized;
    static readonly object syncRoot = new object();

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcInit();

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern nint FcConfigGetCurrent();

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern nint FcPatternCreate();

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern void FcPatternDestroy(nint pattern);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcPatternAddString(
        nint pattern,
        [MarshalAs(UnmanagedType.LPStr)] string obj,
        [MarshalAs(UnmanagedType.LPUTF8Str)] string value);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcPatternAddInteger(
        nint pattern,
        [MarshalAs(UnmanagedType.LPStr)] string obj,
        int value);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcPatternAddCharSet(
        nint pattern,
        [MarshalAs(UnmanagedType.LPStr)] string obj,
        nint charSet);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcPatternGetString(
        nint pattern,
        [MarshalAs(UnmanagedType.LPStr)] string obj,
        int n,
        out nint value);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcPatternGetCharSet(
        nint pattern,
        [MarshalAs(UnmanagedType.LPStr)] string obj,
        int n,
        out nint charSet);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern nint FcCharSetCreate();

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern void FcCharSetDestroy(nint charSet);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcCharSetAddChar(nint charSet, uint ucs4);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcCharSetHasChar(nint charSet, uint ucs4);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern int FcConfigSubstitute(nint config, nint pattern, int matchKind);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern void FcDefaultSubstitute(nint pattern);

    [DllImport(LibFontConfig, ExactSpelling = true)]
    static extern nint FcFontMatch(nint config, nint pattern, out int result);

    /// <summary>
    /// Asks libfontconfig which actual family should be used to paint
    /// <paramref name="codePoint"/> with the given attributes. Returns the
    /// resolved family name or null when none was found.
    /// </summary>
    public static string MatchCharacter(string baseFamily, bool bold, bool italic, string language, int codePoint)
    {
        nint config = GetConfig();
        if (config == IntPtr.Zero)
            return null;

        nint pattern = FcPatternCreate();
        if (pattern == IntPtr.Zero)
            return null;

        nint result = IntPtr.Zero;
        try
        {
            // Without a family the match is driven only by weight, slant, language and charset,
            // plus fontconfig's defaults.
            if (!string.IsNullOrEmpty(baseFamily))
                FcPatternAddString(pattern, FcFamily, baseFamily);

            FcPatternAddInteger(pattern, FcWeight, bold ? FcWeightBold : FcWeightRegular);
            FcPatternAddInteger(pattern, FcSlant, italic ? FcSlantItalic : FcSlantRoman);

            // Lowercased because fontconfig language tags are compared in lowercase form, e.g.
            // "zh-TW" becomes "zh-tw".
            if (!string.IsNullOrEmpty(language))
                FcPatternAddString(pattern, FcLang, language.ToLowerInvariant());

            AddCodePoint(pattern, codePoint);

            // Configuration rules run first and defaults fill the remaining properties afterwards;
            // FcFontMatch expects a pattern prepared in this order.
            FcConfigSubstitute(config, pattern, FcMatchPattern);
            FcDefaultSubstitute(pattern);

            int fcResult;
            // FcFontMatch returns the closest font overall, which may still lack the glyph; the
            // status in fcResult is not examined, only the returned pointer.
            result = FcFontMatch(config, pattern, out fcResult);
            if (result == IntPtr.Zero)
                return null;

            if (!MatchCovers(result, codePoint))
                return null;

            // Index 0 takes the first family listed in the matched font; the returned pointer
            // belongs to result and is valid only until it is destroyed.
            if (FcPatternGetString(result, FcFamily, 0, out nint value) != FcResultMatch)
                return null;

            // The string is copied out here, before the finally block destroys result and with it
            // the memory value points into.
            return PtrToStringUtf8(value);
        }
        catch (Exception)
        {
            return null;
        }
        finally
        {
            if (result != IntPtr.Zero)
                FcPatternDestroy(result);
            // The query pattern is destroyed on every path; early returns before the try never
            // reach this block.
            FcPatternDestroy(pattern);
        }
    }

    static nint GetConfig()
    {
        // Fast path without locking once setup is done; the second check under the lock keeps
        // FcInit from running twice when threads race.
        if (initialized)
            return config;

        lock (syncRoot)
        {
            if (initialized)
                return config;

            try
            {
                if (FcInit() != 0)
                    config = FcConfigGetCurrent();
            }
            catch (Exception)
            {
                config = IntPtr.Zero;
            }

            // Marked done even after a failure, so initialization is attempted only once per
            // process.
            initialized = true;
            return config;
        }
    }

    static void AddCodePoint(nint pattern, int codePoint)
    {
        nint charSet = FcCharSetCreate();
        if (charSet == IntPtr.Zero)
            return;

        try
        {
            // The int is cast to uint unchanged for non-negative values, so 0x4E2D is added as
            // U+4E2D.
            FcCharSetAddChar(charSet, (uint)codePoint);
            FcPatternAddCharSet(pattern, FcCharSet, charSet);
        }
        finally
        {
            // The local charset is destroyed as soon as the call ends; the pattern keeps its own
            // copy under fontconfig's ownership rules.
            FcCharSetDestroy(charSet);
        }
    }

    static bool MatchCovers(nint match, int codePoint)
    {
        // The charset is read from the matched pattern and is not owned here, so it is not
        // destroyed; a match with no charset is treated as not covering.
        if (FcPatternGetCharSet(match, FcCharSet, 0, out nint charSet) != FcResultMatch)
            return false;
        return FcCharSetHasChar(charSet, (uint)codePoint) != 0;
    }

    /// <summary>
    /// Reads the zero-terminated UTF-8 string at the pointer (Marshal.PtrToStringUTF8 is missing on .NET Framework).
    /// </summary>
    private static string PtrToStringUtf8(IntPtr ptr)
    {
        if (ptr == IntPtr.Zero)
            return null;

        var length = 0;
        // Scans for the terminating zero byte; "DejaVu Sans" gives length 11, and multi-byte UTF-8
        // characters count each byte.
        while (Marshal.ReadByte(ptr, length) != 0)
            length++;

        var bytes = new byte[length];
        Marshal.Copy(ptr, bytes, 0, length);

        return System.Text.Encoding.UTF8.GetString(bytes);
    }
}
