/*
 * DirectWrite COM interfaces for font fallback: IDWriteFontFallback.MapCharacters reads text
 * through a managed IDWriteTextAnalysisSource and returns a font. The family of that font gives,
 * through GetFamilyNames, localized names that are read by index with GetStringLength and
 * GetString. Interop binds the methods to vtable slots after IUnknown in declaration order, so
 * that order must not change.
 */
using System;
using System.Text;

#region Usings
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Base.Drawing
{
    #region interface IDWriteFont
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("acd16696-8c14-4f5d-877e-fe3fc1d32737")]
    internal interface IDWriteFont
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT is thrown as an exception and the family comes
        /// back as the return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IDWriteFontFamily GetFontFamily();
    }
    #endregion

    #region interface IDWriteFontFamily
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("da20d8ef-812a-4c43-9802-62ec4abd7add")]
    internal interface IDWriteFontFamily
    {
        /// <summary>
        /// These three slots are never called; they place GetFamilyNames at the fourth vtable entry
        /// after IUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int _slot01();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int _slot02();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int _slot03();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IDWriteLocalizedStrings GetFamilyNames();
    }
    #endregion

    #region interface IDWriteLocalizedStrings
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("08256209-099a-4b34-b86d-c22b110e7771")]
    internal interface IDWriteLocalizedStrings
    {
        /// <summary>
        /// These four slots place GetStringLength and GetString at the fifth and sixth entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int _slot01();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int _slot02();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int _slot03();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int _slot04();

        /// <summary>
        /// The length excludes the terminating null, so the buffer given to GetString needs length
        /// + 1 characters: a 5-character name needs size 6.
        /// </summary>
        void GetStringLength(uint index, out uint length);

        void GetString(
            uint index,
            [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder stringBuffer,
            uint size);
    }
    #endregion

    #region interface IDWriteFontFallback
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("efa008f9-f7a1-48bf-b05c-f224713cc0ff")]
    internal interface IDWriteFontFallback
    {
        /// <summary>
        /// mappedLength counts the characters from textPosition that mappedFont covers, so a caller
        /// advances by it and calls again. mappedFont is a raw interface pointer whose reference
        /// the caller releases.
        /// </summary>
        void MapCharacters(
            [MarshalAs(UnmanagedType.Interface)] IDWriteTextAnalysisSource analysisSource,
            uint textPosition,
            uint textLength,
            nint baseFontCollection,
            [MarshalAs(UnmanagedType.LPWStr)] string baseFamilyName,
            int baseWeight,
            int baseStyle,
            int baseStretch,
            out uint mappedLength,
            out nint mappedFont,
            out float scale);
    }
    #endregion

    #region interface IDWriteTextAnalysisSource
    /// <summary>
    /// Implemented in managed code and passed to native code, so it is ComVisible rather than
    /// ComImport.
    /// </summary>
    [Guid("688e1a58-5094-47c8-adc8-fbcea60ae92b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    internal interface IDWriteTextAnalysisSource
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetTextAtPosition(uint textPosition, out nint textString, out uint textLength);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetTextBeforePosition(uint textPosition, out nint textString, out uint textLength);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetParagraphReadingDirection();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetLocaleName(uint textPosition, out uint textLength, out nint localeName);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetNumberSubstitution(uint textPosition, out uint textLength, out nint numberSubstitution);
    }
    #endregion
}
