/*
 * Declares a COM import of the DirectWrite IDWriteFactory2 interface, so that managed code can get
 * the system font fallback object through a factory COM object cast to this interface.
 */
using System;
using System.Drawing.Text;
using System.Runtime.InteropServices;


namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// DWrite factory interface. The preceding vtable slots are declared as opaque no-arg
    /// slots because they are never invoked; only GetSystemFontFallback is actually called.
    /// </summary>
    [ComImport]
    [Guid("0439fc60-ca44-4994-8dee-3a9af7b732ec")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDWriteFactory2
    {
        /// <summary>
        /// COM interop places the three IUnknown methods ahead of these, so the 23 placeholders
        /// stand for the inherited IDWriteFactory and IDWriteFactory1 methods. Removing or
        /// reordering one would make GetSystemFontFallback call a different vtable entry.
        /// </summary>
        [PreserveSig] int _slot01();
        [PreserveSig] int _slot02();
        [PreserveSig] int _slot03();
        [PreserveSig] int _slot04();
        [PreserveSig] int _slot05();
        [PreserveSig] int _slot06();
        [PreserveSig] int _slot07();
        [PreserveSig] int _slot08();
        [PreserveSig] int _slot09();
        [PreserveSig] int _slot10();
        [PreserveSig] int _slot11();
        [PreserveSig] int _slot12();
        [PreserveSig] int _slot13();
        [PreserveSig] int _slot14();
        [PreserveSig] int _slot15();
        [PreserveSig] int _slot16();
        [PreserveSig] int _slot17();
        [PreserveSig] int _slot18();
        [PreserveSig] int _slot19();
        [PreserveSig] int _slot20();
        [PreserveSig] int _slot21();
        [PreserveSig] int _slot22();
        [PreserveSig] int _slot23();

        /// <summary>
        /// This method is declared without PreserveSig, so a failing HRESULT is thrown as an
        /// exception instead of being returned.
        /// </summary>
        void GetSystemFontFallback([MarshalAs(UnmanagedType.Interface)] out IDWriteFontFallback fontFallback);
    }
}
