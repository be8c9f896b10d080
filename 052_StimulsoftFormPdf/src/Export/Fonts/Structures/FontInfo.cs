namespace Stimulsoft.Form.Pdf.Export.Fonts.Structures
{
    /// <summary>
    /// The ready metrics of a font family as the fonts store reads them: one set a style (regular, bold,
    /// italic, bold italic), the outline text metric, glyph indexes, widths and font data; SetIndex
    /// chooses the style the font is drawn in.
    /// </summary>
    internal class FontInfo
    {
        internal sealed class StyleInfo
        {
            internal bool NeedSyntBold;
            internal bool NeedSyntItalic;
            internal byte[] OTM;
            internal ushort[] Glyphs;
            internal ushort[] Widths;
            internal byte[] Data;
        }

        internal StyleInfo[] StylesInfo { get; } = { new StyleInfo(), new StyleInfo(), new StyleInfo(), new StyleInfo() };

        /// <summary>
        /// The style in use: 0 regular, 1 bold, 2 italic, 3 bold italic.
        /// </summary>
        internal int Index { get; private set; }

        internal StyleInfo Style => StylesInfo[Index];

        internal void SetIndex(int index)
        {
            Index = index;
        }
    }
}
