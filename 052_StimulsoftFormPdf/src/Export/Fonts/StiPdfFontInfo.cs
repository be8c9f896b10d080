/*
 * Holds one font's metrics and its character and glyph mapping tables as plain fields, with no
 * behaviour of its own. Every integer field starts at zero and every flag starts false. The arrays
 * start as null until other code fills them.
 */
namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    internal class StiPdfFontInfo
    {
        #region Fields
        //PDF font info
        internal int[] Widths;
        internal string[] CharPdfNames;
        internal int CH = 0;
        internal int XH = 0;
        //TrueType
        internal int ASC = 0;
        internal int DESC = 0;
        internal int tmASC = 0;
        internal int tmDESC = 0;
        internal int tmExternal = 0;
        internal int MacAscend = 0;
        internal int MacDescend = 0;
        internal int MacLineGap = 0;
        internal int LLX = 0;
        internal int LLY = 0;
        internal int URX = 0;
        internal int URY = 0;
        internal int StemV = 0;
        internal int ItalicAngle = 0;
        internal int LineGap = 0;
        internal uint fsSelection = 0;
        internal int UnderscoreSize = 0;
        internal int UnderscorePosition = 0;
        internal int StrikeoutSize = 0;
        internal int StrikeoutPosition = 0;
        /// <summary>
        /// These map tables hold ushort entries, so each value falls in the range 0 to 65535.
        /// </summary>
        internal ushort[] UnicodeMap;
        internal ushort[] UnicodeMapBack;
        internal ushort[] GlyphList;
        internal ushort[] GlyphBackList;
        internal ushort[] GlyphRtfList;
        internal int[] SymsToPDF;
        internal int MappedSymbolsCount;
        /// <summary>
        /// Both synthetic style flags default to false, so bold and italic are not simulated unless
        /// something sets them.
        /// </summary>
        internal bool NeedSyntBold = false;
        internal bool NeedSyntItalic = false;
        internal ushort[] GlyphWidths;
        internal byte[] ChildFontsMap;
        /// <summary>
        /// Defaults to false when the object is created.
        /// </summary>
        internal bool UseUnicode = false;
        #endregion
    }
}
