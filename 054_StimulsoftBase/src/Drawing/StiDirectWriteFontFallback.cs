/*
 * Finds the family name of a system font that can draw one Unicode code point, using DirectWrite's
 * system font fallback. MatchCharacter gets the shared fallback object, which is created once. It
 * wraps the character's UTF-16 text in an analysis source that owns unmanaged copies of the text
 * and locale, then calls MapCharacters and reads the first family name of the mapped font.
 * Failures yield null rather than an exception, including an invalid code point, a missing factory
 * interface or a throwing COM call. Finally blocks release COM references and free the source's
 * buffers.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Stimulsoft.Base.Drawing
{
    #region StiDirectWriteAnalysisSource

    /// <summary>
    /// Host provided text analysis source. It hands a single UTF-16 string, then an empty string, so
    /// IDWriteFontFallback::MapCharacters analyses the whole text and maps it onto font ranges.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class StiDirectWriteAnalysisSource : IDWriteTextAnalysisSource, IDisposable
    {
        #region Fields

        /// <summary>
        /// Unmanaged copies of the text and locale, allocated in the constructor and freed by
        /// Dispose.
        /// </summary>
        private nint textPtr;
        private nint localePtr;
        /// <summary>
        /// Counted in UTF-16 code units, so a supplementary character counts as 2.
        /// </summary>
        private uint textLength;

        #endregion

        #region IDWriteTextAnalysisSource

        public int GetTextAtPosition(uint textPosition, out nint textString, out uint length)
        {
            // A position at or past the end returns a null pointer and zero length, which means no
            // more text, while still reporting success.
            if (textPosition >= this.textLength)
            {
                textString = IntPtr.Zero;
                length = 0;
                return 0;
            }
            // The offset is in bytes: position 1 in a 2-unit text gives textPtr + 2 with length 1.
            textString = IntPtr.Add(textPtr, ((int)textPosition) * sizeof(char));
            length = this.textLength - textPosition;
            return 0;
        }
        public int GetTextBeforePosition(uint textPosition, out nint textString, out uint length)
        {
            // Nothing comes before position 0, and positions past the end are out of range.
            if (textPosition == 0 || textPosition > this.textLength)
            {
                textString = IntPtr.Zero;
                length = 0;
                return 0;
            }
            // The preceding text always starts at the buffer start, so its length equals the
            // position.
            textString = textPtr;
            length = textPosition;
            return 0;
        }
        public int GetParagraphReadingDirection()
        {
            return (int)DWriteReadingDirection.Left_To_Right;
        }
        public int GetLocaleName(uint textPosition, out uint length, out nint localeName)
        {
            // One locale covers all the remaining text from any position.
            localeName = this.localePtr;
            length = textPosition < this.textLength ? this.textLength - textPosition : 0;
            return 0;
        }
        public int GetNumberSubstitution(uint textPosition, out uint length, out nint numberSubstitution)
        {
            // No number substitution is given for the rest of the text.
            numberSubstitution = IntPtr.Zero;
            length = textPosition < this.textLength ? this.textLength - textPosition : 0;
            return 0;
        }

        #endregion

        /// <summary>
        /// Each pointer is zeroed after it is freed, so a second Dispose call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.textPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this.textPtr);
                this.textPtr = IntPtr.Zero;
            }
            if (this.localePtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this.localePtr);
                this.localePtr = IntPtr.Zero;
            }
        }

        public StiDirectWriteAnalysisSource(string text, string language)
        {
            this.textPtr = Marshal.StringToHGlobalUni(text);
            this.textLength = (uint)text.Length;
            // A null language is replaced, so a locale buffer is always allocated.
            this.localePtr = Marshal.StringToHGlobalUni(language ?? string.Empty);
        }
    }

    #endregion

    #region StiDirectWriteFontFallback

    /// <summary>
    /// System font fallback backed by DirectWrite (IDWriteFontFallback::MapCharacters). Every supported
    /// Windows release ships dwrite.dll, which exports DWriteCreateFactory.
    /// </summary>
    internal static class StiDirectWriteFontFallback
    {
        #region Fields

        /// <summary>
        /// These values are passed straight to DirectWrite as its factory type, weight, style and
        /// stretch arguments.
        /// </summary>
        private const int DWriteFactoryTypeShared = 0;

        private const int DWriteFontWeightNormal = 400;
        private const int DWriteFontWeightBold = 700;

        private const int DWriteFontStyleNormal = 0;
        private const int DWriteFontStyleItalic = 2;

        private const int DWriteFontStretchNormal = 5;

        private static readonly object syncRoot = new object();
        /// <summary>
        /// Stays null if the factory could not be created or lacks IDWriteFactory2.
        /// </summary>
        private static IDWriteFontFallback fontFallback;
        /// <summary>
        /// Set under syncRoot after the creation attempt, whether it succeeded or not, so creation
        /// is attempted only once.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// The interface ID requested from DWriteCreateFactory. The object must implement
        /// IDWriteFactory2 to expose the system font fallback.
        /// </summary>
        private static readonly Guid IidDWriteFactory2 = new Guid("0439fc60-ca44-4994-8dee-3a9af7b732ec");

        #endregion

        #region PInvoke

        [DllImport("dwrite.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int DWriteCreateFactory(
            int factoryType,
            ref Guid iid,
            [MarshalAs(UnmanagedType.IUnknown)] out object factory);

        #endregion

        #region Methods

        public static string MatchCharacter(string baseFamily, bool bold, bool italic, string language, int codePoint)
        {
            var fallback = GetFallback();
            if (fallback == null)
                return null;

            string text;
            try
            {
                // Invalid values, such as surrogates or values above 0x10FFFF, throw. A
                // supplementary code point becomes a surrogate pair, so 0x1F600 gives a text of
                // length 2.
                text = char.ConvertFromUtf32(codePoint);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }

            var source = new StiDirectWriteAnalysisSource(text, language);
            var mappedFontPtr = IntPtr.Zero;
            try
            {
                // Maps the whole text from position 0. The null collection pointer selects the
                // system font collection. The mapped length and scale are discarded.
                fallback.MapCharacters(
                    source,
                    0,
                    (uint)text.Length,
                    IntPtr.Zero,
                    baseFamily,
                    bold ? DWriteFontWeightBold : DWriteFontWeightNormal,
                    italic ? DWriteFontStyleItalic : DWriteFontStyleNormal,
                    DWriteFontStretchNormal,
                    out uint _,
                    out mappedFontPtr,
                    out float _);

                if (mappedFontPtr == IntPtr.Zero)
                    return null;

                // Wraps the raw pointer in a managed wrapper. The wrapper and the raw reference
                // are released separately.
                var mappedFont = Marshal.GetObjectForIUnknown(mappedFontPtr) as IDWriteFont;
                if (mappedFont == null)
                    return null;

                try
                {
                    return GetFamilyName(mappedFont);
                }
                finally
                {
                    Marshal.ReleaseComObject(mappedFont);
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Releases the reference returned by MapCharacters, separate from the wrapper
                // released above.
                if (mappedFontPtr != IntPtr.Zero)
                    Marshal.Release(mappedFontPtr);
                source.Dispose();
            }
        }

        private static IDWriteFontFallback GetFallback()
        {
            // A fast path that takes no lock once initialization has run. The check is repeated
            // inside the lock so only one thread creates the factory.
            if (initialized)
                return fontFallback;

            // Lazy create can run from concurrent measuring threads.
            lock (syncRoot)
            {
                if (initialized)
                    return fontFallback;

                try
                {
                    var iid = IidDWriteFactory2;
                    var hr = DWriteCreateFactory(DWriteFactoryTypeShared, ref iid, out var factoryObj);
                    // A failing HRESULT, or a factory without IDWriteFactory2, leaves fontFallback
                    // null.
                    if (hr == 0 && factoryObj is IDWriteFactory2 factory)
                        factory.GetSystemFontFallback(out fontFallback);
                }
                catch (Exception)
                {
                    fontFallback = null;
                }
                initialized = true;
                return fontFallback;
            }
        }

        /// <summary>
        /// Reads the name at index 0 of the family's localized names, and returns null if any call
        /// throws.
        /// </summary>
        private static string GetFamilyName(IDWriteFont font)
        {
            IDWriteFontFamily family = null;
            IDWriteLocalizedStrings names = null;
            try
            {
                family = font.GetFontFamily();
                names = family.GetFamilyNames();

                names.GetStringLength(0, out var length);
                // The buffer has one extra slot for the terminating null that GetString writes, so
                // a 5-character name needs 6.
                var builder = new StringBuilder((int)length + 1);
                names.GetString(0, builder, length + 1);
                return builder.ToString();
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Releases the two objects in the reverse order of their creation, and skips
                // whichever was never obtained.
                if (names != null)
                    Marshal.ReleaseComObject(names);
                if (family != null)
                    Marshal.ReleaseComObject(family);
            }
        }

        #endregion
    }

    #endregion
}
