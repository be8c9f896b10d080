using Stimulsoft.Form.Pdf.Export.Fonts.Structures;
using System;
using System.Collections;
using System.Drawing;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    /// <summary>
    /// The fonts of a PDF document. Each font gets a number (its /F resource) and, for the chars
    /// stored for it, a code from 32 up: UnicodeMap gives a char's code, UnicodeMapBack the char
    /// of a code, GlyphList the glyph of a code (the CID that the text is written with) and Widths
    /// the width of a code (less 32). The members below the tables read the current font.
    /// </summary>
    internal class StiPdfFonts
    {
        #region Fields
        /// <summary>
        /// The StiPdfontInfo of each font, in the order of their numbers.
        /// </summary>
        internal ArrayList fontList = new ArrayList();

        /// <summary>
        /// The metrics and tables of each font, in the order of their numbers.
        /// </summary>
        internal StiPdfFontInfo[] fonts = new StiPdfFontInfo[0];

        private readonly ArrayList faces = new ArrayList();

        private int currentFont = -1;
        #endregion

        #region Properties
        internal StiOpenTypeHelper OpenTypeHelper { get; } = new StiOpenTypeHelper();

        /// <summary>
        /// Texts are written as two-byte codes of Type0 fonts.
        /// </summary>
        internal bool UseUnicode { get; set; } = true;

        internal int CurrentFont
        {
            get => currentFont;
            set => currentFont = value;
        }

        private StiPdfFontInfo Current => fonts[currentFont];

        internal int[] Widths => Current.Widths;
        internal string[] CharPdfNames => Current.CharPdfNames;
        internal int CH => Current.CH;
        internal int XH => Current.XH;
        internal int ASC => Current.ASC;
        internal int DESC => Current.DESC;
        internal int tmASC => Current.tmASC;
        internal int tmDESC => Current.tmDESC;
        internal int tmExternal => Current.tmExternal;
        internal int LLX => Current.LLX;
        internal int LLY => Current.LLY;
        internal int URX => Current.URX;
        internal int URY => Current.URY;
        internal int StemV => Current.StemV;
        internal int ItalicAngle => Current.ItalicAngle;
        internal int LineGap => Current.LineGap;
        internal uint fsSelection => Current.fsSelection;
        internal int UnderscoreSize => Current.UnderscoreSize;
        internal int UnderscorePosition => Current.UnderscorePosition;
        internal int StrikeoutSize => Current.StrikeoutSize;
        internal int StrikeoutPosition => Current.StrikeoutPosition;
        internal ushort[] UnicodeMap => Current.UnicodeMap;
        internal ushort[] UnicodeMapBack => Current.UnicodeMapBack;
        internal ushort[] GlyphList => Current.GlyphList;
        internal ushort[] GlyphBackList => Current.GlyphBackList;
        internal ushort[] GlyphRtfList => Current.GlyphRtfList;
        internal int MappedSymbolsCount => Current.MappedSymbolsCount;
        internal bool NeedSyntBold => Current.NeedSyntBold;
        internal bool NeedSyntItalic => Current.NeedSyntItalic;
        internal ushort[] GlyphWidths => Current.GlyphWidths;
        internal byte[] ChildFontsMap => Current.ChildFontsMap;
        #endregion

        #region Methods
        /// <summary>
        /// The number of the font (its family and style; the size does not count), registered on
        /// first use; the font becomes the current font.
        /// </summary>
        internal int GetFontNumber(Font font)
        {
            for (var index = 0; index < fontList.Count; index++)
            {
                var info = (StiPdfontInfo)fontList[index];
                if (info.Name == font.FontFamily.Name && info.Bold == font.Bold && info.Italic == font.Italic)
                {
                    currentFont = index;
                    return index;
                }
            }

            var face = StiOpenTypeHelper.GetFace(font.FontFamily.Name, font.Bold, font.Italic);
            var number = fontList.Count;
            fontList.Add(new StiPdfontInfo
            {
                Name = font.FontFamily.Name,
                PdfName = $"F{number}",
                Bold = font.Bold,
                Italic = font.Italic,
                Number = number,
                Font = font,
                ParentFontNumber = -1,
                UseUnicode = UseUnicode
            });
            faces.Add(face);

            var newFonts = new StiPdfFontInfo[number + 1];
            Array.Copy(fonts, newFonts, number);
            newFonts[number] = CreateFontInfo(face, font);
            fonts = newFonts;

            currentFont = number;
            return number;
        }

        /// <summary>
        /// Gives the chars of the text codes in the current font (the chars below 32 excepted).
        /// </summary>
        internal void StoreUnicodeSymbolsInMap(StringBuilder text)
        {
            var info = Current;
            var face = (StiOpenTypeHelper.Face)faces[currentFont];
            for (var index = 0; index < text.Length; index++)
            {
                var ch = text[index];
                if (ch < 32 || info.UnicodeMap[ch] != 0 || info.MappedSymbolsCount >= 65535)
                    continue;

                var code = info.MappedSymbolsCount++;
                var glyph = face?.GetGlyph(ch) ?? 0;
                info.UnicodeMap[ch] = (ushort)code;
                info.UnicodeMapBack[code] = ch;
                info.GlyphList[code] = glyph;
                info.Widths[code - 32] = face?.GetWidth(glyph) ?? 0;
                if (info.GlyphBackList[glyph] == 0)
                    info.GlyphBackList[glyph] = ch;
            }
        }

        /// <summary>
        /// Takes the file of each font's face into its StiPdfontInfo, for embedding. It runs once
        /// all fonts are registered; codes stored later are written too.
        /// </summary>
        internal void InitFontsData(bool wholeFonts)
        {
            for (var index = 0; index < fontList.Count; index++)
            {
                var info = (StiPdfontInfo)fontList[index];
                info.FontDataBin = ((StiOpenTypeHelper.Face)faces[index])?.Data;
                fontList[index] = info;
            }
        }

        /// <summary>
        /// The file of the face of the font; null when the system has no file for it.
        /// </summary>
        internal void GetFontDataBuf(Font font, out byte[] buff, bool wholeFont, bool wholeCollection)
        {
            var number = GetFontNumber(font);
            buff = ((StiOpenTypeHelper.Face)faces[number])?.Data;
        }

        private static StiPdfFontInfo CreateFontInfo(StiOpenTypeHelper.Face face, Font font)
        {
            var info = new StiPdfFontInfo
            {
                UnicodeMap = new ushort[65536],
                UnicodeMapBack = new ushort[65536],
                GlyphList = new ushort[65536],
                GlyphBackList = new ushort[65536],
                Widths = new int[65536],
                CharPdfNames = new string[65536],
                MappedSymbolsCount = 32,
                UseUnicode = true
            };

            // Codes past the stored ones hold no glyph.
            for (var code = 32; code < info.GlyphList.Length; code++)
                info.GlyphList[code] = 65535;

            if (face == null)
                return info;

            info.ASC = face.Scale(face.TypoAscender);
            info.DESC = face.Scale(face.TypoDescender);
            info.LineGap = face.Scale(face.TypoLineGap);
            info.tmASC = face.Scale(face.WinAscent);
            info.tmDESC = face.Scale(face.WinDescent);
            info.tmExternal = Math.Max(0, face.Scale(face.HheaAscender - face.HheaDescender + face.HheaLineGap - face.WinAscent - face.WinDescent));
            info.MacAscend = face.Scale(face.HheaAscender);
            info.MacDescend = face.Scale(face.HheaDescender);
            info.MacLineGap = face.Scale(face.HheaLineGap);
            info.CH = face.Scale(face.CapHeight);
            info.XH = face.Scale(face.XHeight);
            info.LLX = face.Scale(face.XMin);
            info.LLY = face.Scale(face.YMin);
            info.URX = face.Scale(face.XMax);
            info.URY = face.Scale(face.YMax);
            info.ItalicAngle = face.ItalicAngle;
            info.StemV = face.Bold ? 120 : 80;
            info.fsSelection = face.FsSelection;
            info.UnderscoreSize = face.Scale(face.UnderlineThickness);
            info.UnderscorePosition = face.Scale(face.UnderlinePosition);
            info.StrikeoutSize = face.Scale(face.StrikeoutSize);
            info.StrikeoutPosition = face.Scale(face.StrikeoutPosition);
            // A style that the face lacks is drawn by the writer.
            info.NeedSyntBold = font.Bold && !face.Bold;
            info.NeedSyntItalic = font.Italic && !face.Italic;

            return info;
        }
        #endregion
    }
}
