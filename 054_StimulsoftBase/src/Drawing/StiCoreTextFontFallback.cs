/*
 * Finds, through CoreText, the installed font family that can render one Unicode code point when
 * the requested family lacks it, by calling into the CoreFoundation and CoreText frameworks
 * through P/Invoke. MatchCharacter creates a base font from the family name (Helvetica when none
 * is given) and lets ApplyTraits swap it for a bold or italic copy. It then wraps the code point
 * in a CFString and lets CTFontCreateForString choose a font for it. Family names are read back
 * through CopyFamilyName and CFStringToManaged, which copy UTF-16 units out of CFStrings. Each
 * CoreFoundation object created here is owned by this code and released with CFRelease.
 */
using System;
using System.Runtime.InteropServices;

namespace Stimulsoft.Base.Drawing;

/// <summary>
/// Resolves CoreText fallback family names via the shared CoreFoundation/CoreText
/// P/Invokes.
/// </summary>
internal static class StiCoreTextFontFallback
{
    const string CoreFoundation = "/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation";
    const string CoreText = "/System/Library/Frameworks/CoreText.framework/CoreText";

    const string DefaultFamily = "Helvetica";
    /// <summary>
    /// The size only serves to build font objects for the lookup; CoreText chooses the fallback by
    /// glyph coverage, not by size.
    /// </summary>
    const double FontSize = 12d;

    /// <summary>
    /// Symbolic trait bits passed to CTFontCreateCopyWithSymbolicTraits; ApplyTraits uses both
    /// together as the mask.
    /// </summary>
    const uint TraitItalic = 1u << 0;
    const uint TraitBold = 1u << 1;

    [DllImport(CoreFoundation, EntryPoint = "CFRelease")]
    static extern void CFRelease(nint cf);

    [DllImport(CoreFoundation, EntryPoint = "CFStringCreateWithCharacters", CharSet = CharSet.Unicode)]
    static extern nint CFStringCreateWithCharacters(nint alloc, [In] char[] chars, nint numChars);

    [DllImport(CoreFoundation, EntryPoint = "CFStringGetLength")]
    static extern nint CFStringGetLength(nint theString);

    [DllImport(CoreFoundation, EntryPoint = "CFStringGetCharacters", CharSet = CharSet.Unicode)]
    static extern void CFStringGetCharacters(nint theString, CFRange range, [Out] char[] buffer);

    [DllImport(CoreText, EntryPoint = "CTFontCreateWithName")]
    static extern nint CTFontCreateWithName(nint name, double size, nint matrix);

    [DllImport(CoreText, EntryPoint = "CTFontCreateForString")]
    static extern nint CTFontCreateForString(nint currentFont, nint theString, CFRange range);

    [DllImport(CoreText, EntryPoint = "CTFontCopyFamilyName")]
    static extern nint CTFontCopyFamilyName(nint font);

    [DllImport(CoreText, EntryPoint = "CTFontCreateCopyWithSymbolicTraits")]
    static extern nint CTFontCreateCopyWithSymbolicTraits(
        nint font, double size, nint matrix, uint symTraitValue, uint symTraitMask);

    /// <summary>
    /// Asks CoreText which actual system font family should be used to render
    /// <paramref name="codePoint"/> given a base font. Returns the resolved
    /// family name or null when nothing better was found.
    /// </summary>
    public static string MatchCharacter(string baseFamily, bool bold, bool italic, string language, int codePoint)
    {
        string str;
        try
        {
            // Code points outside 0..0x10FFFF, and lone surrogates such as 0xD800, throw here and
            // yield null; 0x1F600 becomes a surrogate pair of two chars.
            str = char.ConvertFromUtf32(codePoint);
        }
        catch (ArgumentOutOfRangeException)
        {
            return null;
        }

        string family = string.IsNullOrEmpty(baseFamily) ? DefaultFamily : baseFamily;

        // Handles start at zero so the finally block can tell which objects were actually created
        // and must be released.
        nint cfFamily = IntPtr.Zero;
        nint baseFont = IntPtr.Zero;
        nint str2 = IntPtr.Zero;
        nint resolved = IntPtr.Zero;
        string result;
        try
        {
            cfFamily = CreateCFString(family);
            if (cfFamily == IntPtr.Zero)
                return null;

            baseFont = CTFontCreateWithName(cfFamily, FontSize, IntPtr.Zero);
            if (baseFont == IntPtr.Zero)
                return null;

            ApplyTraits(ref baseFont, bold, italic);

            char[] chars = str.ToCharArray();
            // The range below covers every UTF-16 unit, so a surrogate pair is resolved as one
            // character (Length 2).
            str2 = CFStringCreateWithCharacters(IntPtr.Zero, chars, chars.Length);
            if (str2 == IntPtr.Zero)
                return null;

            CFRange range = new CFRange
            {
                Location = IntPtr.Zero,
                Length = chars.Length
            };

            // CoreText returns a font able to draw the string, which may be the base font itself
            // when it already has the glyph.
            resolved = CTFontCreateForString(baseFont, str2, range);
            if (resolved == IntPtr.Zero)
                return null;

            string resolvedFamily = CopyFamilyName(resolved);
            string baseFamilyName = CopyFamilyName(baseFont);
            // Same family means no fallback is needed, so null is returned; two null names also
            // compare equal and give null.
            if (string.Equals(resolvedFamily, baseFamilyName, StringComparison.Ordinal))
                return null;

            result = resolvedFamily;
        }
        catch (Exception)
        {
            return null;
        }
        finally
        {
            // Release runs on every exit path, including early returns and exceptions; baseFont
            // may by now be the trait copy from ApplyTraits.
            if (resolved != IntPtr.Zero)
                CFRelease(resolved);
            if (str2 != IntPtr.Zero)
                CFRelease(str2);
            if (baseFont != IntPtr.Zero)
                CFRelease(baseFont);
            if (cfFamily != IntPtr.Zero)
                CFRelease(cfFamily);
        }
        return result;
    }

    static void ApplyTraits(ref nint baseFont, bool bold, bool italic)
    {
        if (!bold && !italic)
            return;

        // Bold only gives traits 2 with mask 3, so the italic bit is requested off and the bold
        // bit on.
        uint traits = (uint)((bold ? TraitBold : 0) | (italic ? TraitItalic : 0));
        nint copy = CTFontCreateCopyWithSymbolicTraits(
            baseFont, FontSize, IntPtr.Zero, traits, TraitBold | TraitItalic);
        // If CoreText cannot make a styled copy, the plain base font is kept and still used for
        // the lookup.
        if (copy == IntPtr.Zero)
            return;

        // The caller's handle is replaced, so the old font is released here and the finally block
        // in MatchCharacter releases the copy instead.
        CFRelease(baseFont);
        baseFont = copy;
    }

    /// <summary>
    /// CTFontCopyFamilyName returns an owned CFString, which is released after conversion even if
    /// copying throws.
    /// </summary>
    static string CopyFamilyName(nint font)
    {
        nint name = CTFontCopyFamilyName(font);
        if (name == IntPtr.Zero)
            return null;
        try
        {
            return CFStringToManaged(name);
        }
        finally
        {
            CFRelease(name);
        }
    }

    static nint CreateCFString(string value)
    {
        char[] chars = value.ToCharArray();
        return CFStringCreateWithCharacters(IntPtr.Zero, chars, chars.Length);
    }

    static string CFStringToManaged(nint cfString)
    {
        // Length is counted in UTF-16 code units, matching the buffer of chars filled below; an
        // empty or failed string gives string.Empty.
        long length = CFStringGetLength(cfString);
        if (length <= 0L)
            return string.Empty;

        char[] buffer = new char[length];
        CFStringGetCharacters(cfString, new CFRange
        {
            Location = IntPtr.Zero,
            Length = (nint)length
        }, buffer);

        return new string(buffer);
    }
}
