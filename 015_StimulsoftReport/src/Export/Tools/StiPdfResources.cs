#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The resources that the pages of a PDF file share: the fonts (embedded as the glyphs that the
    /// texts use, referenced by name, or the standard fonts of PDF), the images and the states of
    /// transparency; written as one resource dictionary at the end of the export.
    /// </summary>
    internal sealed class StiPdfResources
    {
        #region Fields
        private static readonly Encoding winAnsi = Encoding.GetEncoding(1252);

        private readonly StiPdfWriter writer;
        private readonly StiPdfExportSettings settings;
        private readonly PdfFonts pdfFonts = new PdfFonts();
        private readonly Dictionary<string, FontResource> fonts = new Dictionary<string, FontResource>();
        private readonly List<FontResource> fontList = new List<FontResource>();
        private readonly List<KeyValuePair<string, int>> images = new List<KeyValuePair<string, int>>();
        private readonly SortedDictionary<int, string> alphaStates = new SortedDictionary<int, string>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of the resource dictionary that the pages name.
        /// </summary>
        public int Number { get; }
        #endregion

        #region Methods.Fonts
        /// <summary>
        /// Returns the font resource of the font, made on its first use.
        /// </summary>
        public FontResource GetFont(Font font)
        {
            var key = $"{font.FontFamily.Name}|{font.Bold}|{font.Italic}";
            if (fonts.TryGetValue(key, out var resource))
                return resource;

            var face = pdfFonts.GetFace(font);
            resource = new FontResource
            {
                Name = "F" + (fontList.Count + 1),
                Number = writer.NewObject(),
                Face = face,
                Font = font
            };

            var pdfA = settings.PdfComplianceMode != StiPdfComplianceMode.None;
            if (face == null || (settings.StandardPdfFonts && !pdfA))
            {
                resource.Kind = FontKind.Standard;
                resource.StandardName = GetStandardName(font, face);
            }
            else if (settings.EmbeddedFonts || pdfA)
            {
                resource.Kind = settings.UseUnicode || pdfA ? FontKind.Unicode : FontKind.WinAnsiEmbedded;
                resource.EmulateBold = font.Bold && !face.Bold;
                resource.EmulateItalic = font.Italic && !face.Italic;
            }
            else
            {
                resource.Kind = FontKind.WinAnsi;
            }

            fonts[key] = resource;
            fontList.Add(resource);
            return resource;
        }

        /// <summary>
        /// Returns the width of the text in the font in thousandths of its size.
        /// </summary>
        public float GetWidth(FontResource font, string text)
        {
            if (font.Face == null) return text.Length * 500f;
            if (font.Kind == FontKind.Unicode) return font.Face.GetWidth(text);

            float width = 0;
            foreach (var ch in text)
                width += font.Face.GetWidth(font.Face.GetGlyph(ToWinAnsi(ch)));
            return width;
        }

        /// <summary>
        /// Returns the text as the string of a text operator in the font (glyphs for an embedded
        /// Unicode font, else the codes of the Windows Latin code page), noting the glyphs used.
        /// </summary>
        public string Encode(FontResource font, string text)
        {
            var sb = new StringBuilder("<");
            if (font.Kind == FontKind.Unicode)
            {
                foreach (var ch in text)
                {
                    var glyph = font.Face.GetGlyph(ch);
                    if (!font.Face.UsedGlyphs.ContainsKey(glyph)) font.Face.UsedGlyphs[glyph] = ch.ToString();
                    sb.Append(glyph.ToString("X4"));
                }
            }
            else
            {
                foreach (var code in winAnsi.GetBytes(text))
                {
                    if (font.Face != null)
                    {
                        var glyph = font.Face.GetGlyph(ToWinAnsi(winAnsi.GetChars(new[] { code })[0]));
                        if (!font.Face.UsedGlyphs.ContainsKey(glyph)) font.Face.UsedGlyphs[glyph] = string.Empty;
                    }
                    sb.Append(code.ToString("X2"));
                }
            }
            return sb.Append('>').ToString();
        }

        private static char ToWinAnsi(char ch)
        {
            return winAnsi.GetChars(winAnsi.GetBytes(new[] { ch }))[0];
        }

        private static string GetStandardName(Font font, StiPdfFontFace face)
        {
            var family = font.FontFamily.Name + " " + font.OriginalFontName;
            string name;
            if (face?.IsFixedPitch == true || family.IndexOf("Courier", StringComparison.OrdinalIgnoreCase) >= 0 || family.IndexOf("Mono", StringComparison.OrdinalIgnoreCase) >= 0)
                name = "Courier";
            else if (family.IndexOf("Times", StringComparison.OrdinalIgnoreCase) >= 0 || family.IndexOf("Serif", StringComparison.OrdinalIgnoreCase) >= 0 && family.IndexOf("Sans", StringComparison.OrdinalIgnoreCase) < 0)
                name = "Times";
            else
                name = "Helvetica";

            if (name == "Times")
                return font.Bold && font.Italic ? "Times-BoldItalic" : font.Bold ? "Times-Bold" : font.Italic ? "Times-Italic" : "Times-Roman";
            return font.Bold && font.Italic ? name + "-BoldOblique" : font.Bold ? name + "-Bold" : font.Italic ? name + "-Oblique" : name;
        }
        #endregion

        #region Methods.Images
        /// <summary>
        /// Writes the image as an image object (JPEG or Flate as the settings say, in the colors of
        /// the settings, its transparency as a soft mask) and returns its name.
        /// </summary>
        public string AddImage(Bitmap bitmap)
        {
            var width = bitmap.Width;
            var height = bitmap.Height;
            var alpha = GetAlpha(bitmap);
            var rgb = StiImageExportService.GetRgb(bitmap);
            var colors = StiImageExportService.GetColors(bitmap, rgb, settings.ImageFormat, settings.DitheringType);
            var gray = colors != null;
            if (gray) rgb = colors;

            var number = writer.NewObject();
            var name = "Im" + (images.Count + 1);
            images.Add(new KeyValuePair<string, int>(name, number));

            var smask = string.Empty;
            if (alpha != null)
            {
                var maskNumber = writer.NewObject();
                writer.WriteStream(maskNumber, $"/Type /XObject /Subtype /Image /Width {width} /Height {height} /ColorSpace /DeviceGray /BitsPerComponent 8", StiPdfWriter.Deflate(alpha), "/FlateDecode");
                smask = $" /SMask {maskNumber} 0 R";
            }

            var colorSpace = gray ? "/DeviceGray" : "/DeviceRGB";
            var entries = $"/Type /XObject /Subtype /Image /Width {width} /Height {height} /ColorSpace {colorSpace} /BitsPerComponent 8{smask}";
            if (settings.ImageCompressionMethod == StiPdfImageCompressionMethod.Jpeg && settings.ImageFormat != StiImageFormat.Monochrome)
            {
                writer.WriteStream(number, entries, GetJpeg(rgb, width, height, gray), "/DCTDecode");
            }
            else
            {
                writer.WriteStream(number, entries, StiPdfWriter.Deflate(gray ? GetGray(rgb) : rgb), "/FlateDecode");
            }
            return name;
        }

        private static byte[] GetGray(byte[] rgb)
        {
            var gray = new byte[rgb.Length / 3];
            for (var index = 0; index < gray.Length; index++)
                gray[index] = rgb[index * 3];
            return gray;
        }

        /// <summary>
        /// Returns the alpha of the pixels, null when the image is opaque.
        /// </summary>
        private static byte[] GetAlpha(Bitmap bitmap)
        {
            if (!Image.IsAlphaPixelFormat(bitmap.PixelFormat)) return null;

            var alpha = new byte[bitmap.Width * bitmap.Height];
            var opaque = true;
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                var bgra = new byte[data.Stride * bitmap.Height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bgra, 0, bgra.Length);
                for (var y = 0; y < bitmap.Height; y++)
                {
                    for (var x = 0; x < bitmap.Width; x++)
                    {
                        var value = bgra[y * data.Stride + x * 4 + 3];
                        alpha[y * bitmap.Width + x] = value;
                        if (value != 255) opaque = false;
                    }
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return opaque ? null : alpha;
        }

        private byte[] GetJpeg(byte[] rgb, int width, int height, bool gray)
        {
            using (var image = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                StiImageExportService.SetPixels(image, rgb);
                var encoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                using (var parameters = new EncoderParameters(1))
                using (var stream = new MemoryStream())
                {
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(1, Math.Min(100, settings.ImageQuality * 100)));
                    image.Save(stream, encoder, parameters);
                    return stream.ToArray();
                }
            }
        }
        #endregion

        #region Methods.States
        /// <summary>
        /// Returns the name of the graphics state of the alpha of the color; null when opaque.
        /// </summary>
        public string GetAlphaState(Color color)
        {
            if (color.A == 255) return null;
            if (!alphaStates.TryGetValue(color.A, out var name))
            {
                name = "GS" + color.A;
                alphaStates[color.A] = name;
            }
            return name;
        }
        #endregion

        #region Methods.Write
        /// <summary>
        /// Writes the fonts and the resource dictionary.
        /// </summary>
        public void Write()
        {
            foreach (var font in fontList)
                WriteFont(font);

            var sb = new StringBuilder("<< /ProcSet [/PDF /Text /ImageB /ImageC] ");
            if (fontList.Count > 0)
            {
                sb.Append("/Font << ");
                foreach (var font in fontList) sb.Append($"/{font.Name} {font.Number} 0 R ");
                sb.Append(">> ");
            }
            if (images.Count > 0)
            {
                sb.Append("/XObject << ");
                foreach (var image in images) sb.Append($"/{image.Key} {image.Value} 0 R ");
                sb.Append(">> ");
            }
            if (alphaStates.Count > 0)
            {
                sb.Append("/ExtGState << ");
                foreach (var state in alphaStates)
                {
                    var alpha = StiPdfWriter.F(state.Key / 255d);
                    sb.Append($"/{state.Value} << /Type /ExtGState /ca {alpha} /CA {alpha} >> ");
                }
                sb.Append(">> ");
            }
            sb.Append(">>");
            writer.WriteObject(Number, sb.ToString());
        }

        private void WriteFont(FontResource font)
        {
            if (font.Kind == FontKind.Standard)
            {
                writer.WriteObject(font.Number, $"<< /Type /Font /Subtype /Type1 /BaseFont /{font.StandardName} /Encoding /WinAnsiEncoding{GetWinAnsiWidths(font)} >>");
                return;
            }

            var face = font.Face;
            var embedded = font.Kind != FontKind.WinAnsi;
            var baseName = (face.FamilyName ?? "Font").Replace(" ", string.Empty);
            if (font.Font.Bold || font.Font.Italic)
                baseName += "," + (font.Font.Bold ? "Bold" : string.Empty) + (font.Font.Italic ? "Italic" : string.Empty);
            if (embedded && !face.IsCff)
                baseName = GetSubsetTag(font) + "+" + baseName;
            baseName = StiPdfWriter.Name(baseName);

            // The descriptor, with the font file of the face cut to the used glyphs.
            var descriptor = writer.NewObject();
            var scale = 1000d / face.UnitsPerEm;
            var flags = 32 + (face.IsFixedPitch ? 1 : 0) + (font.Font.Italic ? 64 : 0);
            var descriptorBody = new StringBuilder($"<< /Type /FontDescriptor /FontName {baseName} /Flags {flags} ");
            descriptorBody.Append($"/FontBBox [{(int)(face.BBox[0] * scale)} {(int)(face.BBox[1] * scale)} {(int)(face.BBox[2] * scale)} {(int)(face.BBox[3] * scale)}] ");
            descriptorBody.Append($"/ItalicAngle {StiPdfWriter.F(font.EmulateItalic ? -11 : face.ItalicAngle)} /Ascent {(int)(face.Ascent * scale)} /Descent {(int)(face.Descent * scale)} ");
            descriptorBody.Append($"/CapHeight {(int)(face.CapHeight * scale)} /StemV {(font.Font.Bold ? 120 : 80)} ");
            if (embedded)
            {
                var fontFile = writer.NewObject();
                pdfFonts.GetFontDataBuf(font.Font, out var data, false, false);
                if (face.IsCff)
                {
                    writer.WriteStream(fontFile, "/Subtype /OpenType", data);
                    descriptorBody.Append($"/FontFile3 {fontFile} 0 R ");
                }
                else
                {
                    writer.WriteStream(fontFile, $"/Length1 {data.Length}", data);
                    descriptorBody.Append($"/FontFile2 {fontFile} 0 R ");
                }
            }
            descriptorBody.Append(">>");
            writer.WriteObject(descriptor, descriptorBody.ToString());

            if (font.Kind != FontKind.Unicode)
            {
                writer.WriteObject(font.Number, $"<< /Type /Font /Subtype /TrueType /BaseFont {baseName} /Encoding /WinAnsiEncoding /FontDescriptor {descriptor} 0 R{GetWinAnsiWidths(font)} >>");
                return;
            }

            var widths = new StringBuilder();
            foreach (var glyph in face.UsedGlyphs.Keys)
                widths.Append($"{glyph} [{(int)Math.Round(face.GetWidth(glyph))}] ");

            var cidFont = writer.NewObject();
            writer.WriteObject(cidFont, $"<< /Type /Font /Subtype {(face.IsCff ? "/CIDFontType0" : "/CIDFontType2")} /BaseFont {baseName} " +
                $"/CIDSystemInfo << /Registry {writer.String("Adobe", cidFont)} /Ordering {writer.String("Identity", cidFont)} /Supplement 0 >> " +
                $"/FontDescriptor {descriptor} 0 R /DW 1000 /W [{widths}]{(face.IsCff ? string.Empty : " /CIDToGIDMap /Identity")} >>");

            var toUnicode = writer.NewObject();
            writer.WriteStream(toUnicode, string.Empty, Encoding.ASCII.GetBytes(GetToUnicode(face)));

            writer.WriteObject(font.Number, $"<< /Type /Font /Subtype /Type0 /BaseFont {baseName} /Encoding /Identity-H " +
                $"/DescendantFonts [{cidFont} 0 R] /ToUnicode {toUnicode} 0 R >>");
        }

        /// <summary>
        /// Returns the widths of the codes 32 to 255 of the Windows Latin code page in the font.
        /// </summary>
        private static string GetWinAnsiWidths(FontResource font)
        {
            if (font.Face == null) return string.Empty;

            var sb = new StringBuilder(" /FirstChar 32 /LastChar 255 /Widths [");
            for (var code = 32; code <= 255; code++)
            {
                var ch = winAnsi.GetChars(new[] { (byte)code })[0];
                sb.Append((int)Math.Round(font.Face.GetWidth(font.Face.GetGlyph(ch)))).Append(' ');
            }
            return sb.Append(']').ToString();
        }

        private static string GetSubsetTag(FontResource font)
        {
            var hash = (uint)(font.Name.GetHashCode() ^ string.Join(",", font.Face.UsedGlyphs.Keys).GetHashCode());
            var tag = new char[6];
            for (var index = 0; index < 6; index++)
            {
                tag[index] = (char)('A' + hash % 26);
                hash /= 26;
            }
            return new string(tag);
        }

        private static string GetToUnicode(StiPdfFontFace face)
        {
            var sb = new StringBuilder();
            sb.Append("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n");
            sb.Append("/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n");
            sb.Append("/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n");
            sb.Append("1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n");

            var entries = face.UsedGlyphs.Where(g => g.Value.Length > 0).ToList();
            for (var start = 0; start < entries.Count; start += 100)
            {
                var block = entries.Skip(start).Take(100).ToList();
                sb.Append($"{block.Count} beginbfchar\n");
                foreach (var entry in block)
                {
                    var unicode = BitConverter.ToString(Encoding.BigEndianUnicode.GetBytes(entry.Value)).Replace("-", string.Empty);
                    sb.Append($"<{entry.Key:X4}> <{unicode}>\n");
                }
                sb.Append("endbfchar\n");
            }
            sb.Append("endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n");
            return sb.ToString();
        }
        #endregion

        #region class FontResource
        /// <summary>
        /// A font of the document.
        /// </summary>
        internal sealed class FontResource
        {
            public string Name { get; set; }

            public int Number { get; set; }

            public Font Font { get; set; }

            public StiPdfFontFace Face { get; set; }

            public FontKind Kind { get; set; }

            public string StandardName { get; set; }

            public bool EmulateBold { get; set; }

            public bool EmulateItalic { get; set; }
        }

        internal enum FontKind
        {
            Standard,
            WinAnsi,
            WinAnsiEmbedded,
            Unicode
        }
        #endregion

        public StiPdfResources(StiPdfWriter writer, StiPdfExportSettings settings)
        {
            this.writer = writer;
            this.settings = settings;
            this.Number = writer.NewObject();
        }
    }
}
