using Stimulsoft.Form.Layout;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Utils
{
    /// <summary>
    /// Helpers of the PDF writer: the lines, object frames, strings and streams of the file, the
    /// dates, names and colours in PDF notation, text measuring, and the conversions of the form's
    /// alignments and separators.
    /// </summary>
    internal static class StiPdfUtils
    {
        #region Fields
        private static readonly object lockGraphics = new object();
        private static Graphics measureGraphics;
        #endregion

        #region Properties
        /// <summary>
        /// The line end of the file (CR LF); the header's two lines make the first object start at
        /// byte 17.
        /// </summary>
        internal static byte[] EndLine => new byte[] { 13, 10 };
        #endregion

        #region Methods.Lines
        internal static void AddTextLine(string text, List<byte> data)
        {
            data.AddRange(Encoding.UTF8.GetBytes(text));
            data.AddRange(EndLine);
        }

        internal static void AddEndLine(List<byte> data)
        {
            data.AddRange(EndLine);
        }

        internal static void AddStartObject(int id, List<byte> data)
        {
            AddTextLine($"{id} 0 obj", data);
        }

        internal static void AddEndObject(List<byte> data)
        {
            AddTextLine("endobj", data);
        }

        internal static void AddStart(List<byte> data)
        {
            AddTextLine("<<", data);
        }

        internal static void AddEnd(List<byte> data)
        {
            AddTextLine(">>", data);
        }
        #endregion

        #region Methods.Strings
        /// <summary>
        /// Writes the prefix, which opens the string ("/T ("), then the text as a Unicode text
        /// string (UTF-16BE after its byte order mark) and the closing bracket.
        /// </summary>
        internal static void StringToByteEncoder(string prefix, string text, List<byte> data)
        {
            data.AddRange(Encoding.UTF8.GetBytes(prefix));
            AddUnicodeString(text, data);
            data.Add((byte)')');
        }

        /// <summary>
        /// Writes the key ("/V ") and the text as a string in brackets: a Unicode text string, or
        /// with unicode false a string of PDFDocEncoding bytes.
        /// </summary>
        internal static void StringToByteEncoder(string prefix, string text, bool unicode, List<byte> data)
        {
            data.AddRange(Encoding.UTF8.GetBytes(prefix));
            data.Add((byte)'(');
            if (unicode)
                AddUnicodeString(text, data);
            else
                AddEscapedBytes(Encoding.GetEncoding(1252).GetBytes(text ?? string.Empty), data);
            data.Add((byte)')');
        }

        /// <summary>
        /// Writes the prefix and the text as they are: the caller escapes and brackets the pieces
        /// of a script put together from several calls.
        /// </summary>
        internal static void DateTimeStringToByteEncoder(string prefix, string text, List<byte> data)
        {
            data.AddRange(Encoding.UTF8.GetBytes(prefix + text));
        }

        /// <summary>
        /// Writes a /JS entry holding the script as an escaped string.
        /// </summary>
        internal static void JSStringToByteDecoder(string code, List<byte> data)
        {
            StringToByteEncoder("/JS ", code, true, data);
        }

        /// <summary>
        /// Writes the /Opt entry of a check box: its one export value.
        /// </summary>
        internal static void OptionsStringToByteEncoder(string text, bool unicode, List<byte> data)
        {
            StringToByteEncoder("/Opt [ ", text, unicode, data);
            data.AddRange(Encoding.UTF8.GetBytes(" ]"));
        }

        /// <summary>
        /// Writes the prefix ("/Opt [ ") and each text as a string, and closes the array.
        /// </summary>
        internal static void MultipleStringToByteEncoder(string prefix, IEnumerable<string> texts, bool unicode, List<byte> data)
        {
            data.AddRange(Encoding.UTF8.GetBytes(prefix));
            foreach (var text in texts)
            {
                StringToByteEncoder(string.Empty, text, unicode, data);
                data.Add((byte)' ');
            }
            data.Add((byte)']');
        }

        /// <summary>
        /// A text for a quoted JavaScript string inside a PDF string: the characters beyond
        /// printable ASCII, the quotes, the backslash and the brackets are written as \uXXXX
        /// escapes (their backslash doubled for the PDF string).
        /// </summary>
        internal static string DecodeString(string text)
        {
            var sb = new StringBuilder();
            foreach (var ch in text ?? string.Empty)
            {
                if (ch >= 32 && ch < 127 && "\"\\()".IndexOf(ch) < 0)
                    sb.Append(ch);
                else
                    sb.Append($"\\\\u{(int)ch:X4}");
            }
            return sb.ToString();
        }

        private static void AddUnicodeString(string text, List<byte> data)
        {
            var bytes = new List<byte> { 0xFE, 0xFF };
            bytes.AddRange(Encoding.BigEndianUnicode.GetBytes(text ?? string.Empty));
            AddEscapedBytes(bytes, data);
        }

        /// <summary>
        /// A string's brackets and backslashes are escaped, and its line ends written as \r and
        /// \n, so the string's own bytes cannot end it.
        /// </summary>
        private static void AddEscapedBytes(IEnumerable<byte> bytes, List<byte> data)
        {
            foreach (var b in bytes)
            {
                switch (b)
                {
                    case (byte)'(':
                    case (byte)')':
                    case (byte)'\\':
                        data.Add((byte)'\\');
                        data.Add(b);
                        break;

                    case 13:
                        data.Add((byte)'\\');
                        data.Add((byte)'r');
                        break;

                    case 10:
                        data.Add((byte)'\\');
                        data.Add((byte)'n');
                        break;

                    default:
                        data.Add(b);
                        break;
                }
            }
        }

        /// <summary>
        /// A font name as a PDF name: characters outside the printable ASCII range, blanks and the
        /// delimiters are written as #xx.
        /// </summary>
        internal static string CorrectNameEnconding(string name)
        {
            var sb = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                if (b <= 32 || b >= 127 || "#()<>[]{}/%".IndexOf((char)b) >= 0)
                    sb.Append($"#{b:X2}");
                else
                    sb.Append((char)b);
            }
            return sb.ToString();
        }
        #endregion

        #region Methods.Values
        /// <summary>
        /// A colour component or an alpha (0 to 255) as the fraction that PDF operators take, for
        /// example 128 gives 0.502.
        /// </summary>
        internal static string ConvertTransparancyAndColorToBinary(int value)
        {
            return Math.Round(value / 255m, 3).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The date in the form of the document information: D:YYYYMMDDHHmmSS+HH'mm'.
        /// </summary>
        internal static string GetDateForRequisites(DateTime date)
        {
            var offset = TimeZoneInfo.Local.GetUtcOffset(date);
            var sign = offset < TimeSpan.Zero ? "-" : "+";
            return $"D:{date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)}{sign}{Math.Abs(offset.Hours):D2}'{Math.Abs(offset.Minutes):D2}'";
        }

        /// <summary>
        /// The date in the form of the XMP metadata: YYYY-MM-DDTHH:mm:SS+HH:mm.
        /// </summary>
        internal static string GetDateForMetaData(DateTime date)
        {
            var offset = TimeZoneInfo.Local.GetUtcOffset(date);
            var sign = offset < TimeSpan.Zero ? "-" : "+";
            return $"{date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}{sign}{Math.Abs(offset.Hours):D2}:{Math.Abs(offset.Minutes):D2}";
        }

        /// <summary>
        /// The sepStyle argument of AFNumber_Format: 0 "1,234.56", 1 "1234.56", 2 "1.234,56",
        /// 3 "1234,56", 4 "1'234.56".
        /// </summary>
        internal static int ToPdfThousandSeparator(StiThousandSeparator separator)
        {
            switch (separator)
            {
                case StiThousandSeparator.Dot:
                    return 0;

                case StiThousandSeparator.Comma:
                    return 2;

                case StiThousandSeparator.NoneComma:
                    return 3;

                case StiThousandSeparator.Apostrophe:
                    return 4;

                default:
                    return 1;
            }
        }

        /// <summary>
        /// The symbol of a currency code ("USD" gives "$"); a code that no culture uses is
        /// returned as it is.
        /// </summary>
        internal static string GetSymbol(string currencyCode)
        {
            var region = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture =>
                {
                    try
                    {
                        return new RegionInfo(culture.Name);
                    }
                    catch (ArgumentException)
                    {
                        return null;
                    }
                })
                .FirstOrDefault(r => r != null && string.Equals(r.ISOCurrencySymbol, currencyCode, StringComparison.OrdinalIgnoreCase));

            return region?.CurrencySymbol ?? currencyCode;
        }

        internal static StiLayoutHorizontalAlignment HorizontalAlignment(StiHorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case StiHorizontalAlignment.Center:
                    return StiLayoutHorizontalAlignment.Center;

                case StiHorizontalAlignment.Right:
                    return StiLayoutHorizontalAlignment.Right;

                default:
                    return StiLayoutHorizontalAlignment.Left;
            }
        }

        internal static StiLayoutVerticalAlignment VerticalAlignment(StiVerticalAlignment alignment)
        {
            switch (alignment)
            {
                case StiVerticalAlignment.Center:
                    return StiLayoutVerticalAlignment.Center;

                case StiVerticalAlignment.Bottom:
                    return StiLayoutVerticalAlignment.Bottom;

                default:
                    return StiLayoutVerticalAlignment.Top;
            }
        }
        #endregion

        #region Methods.Text
        /// <summary>
        /// The size of the text in the font, in points.
        /// </summary>
        internal static SizeF MeasureSize(string text, Font font)
        {
            lock (lockGraphics)
            {
                if (measureGraphics == null)
                {
                    measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
                    measureGraphics.PageUnit = GraphicsUnit.Pixel;
                }

                // Measured in pixels and turned into points (Mono's GDI+ measures in pixels whatever the page unit).
                var size = measureGraphics.MeasureString(text ?? string.Empty, font, PointF.Empty, StringFormat.GenericTypographic);
                return new SizeF(size.Width * 72f / measureGraphics.DpiX, size.Height * 72f / measureGraphics.DpiY);
            }
        }

        /// <summary>
        /// Breaks the text into lines at spaces so that each line fits the width; lines that do
        /// not fit the height are dropped when cutByHeight.
        /// </summary>
        internal static string StringWordWrap(string text, Font font, float width, float height, bool cutByHeight)
        {
            var lines = new List<string>();
            foreach (var paragraph in (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && MeasureSize(candidate, font).Width > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }
                lines.Add(line);
            }

            if (cutByHeight)
            {
                var lineHeight = MeasureSize("Wg", font).Height;
                var maxLines = Math.Max(1, (int)(height / lineHeight));
                if (lines.Count > maxLines)
                    lines = lines.Take(maxLines).ToList();
            }

            return string.Join("\n", lines);
        }
        #endregion

        #region Methods.Streams
        /// <summary>
        /// The bytes packed as a FlateDecode stream: a zlib header, the deflated data and the
        /// Adler-32 sum of the data.
        /// </summary>
        internal static MemoryStream MakePdfDeflateStream(List<byte> data)
        {
            var bytes = data.ToArray();
            var result = new MemoryStream();
            result.WriteByte(0x78);
            result.WriteByte(0x9C);

            using (var deflate = new DeflateStream(result, CompressionLevel.Optimal, true))
                deflate.Write(bytes, 0, bytes.Length);

            uint a = 1, b = 0;
            foreach (var value in bytes)
            {
                a = (a + value) % 65521;
                b = (b + a) % 65521;
            }
            var adler = (b << 16) | a;
            result.WriteByte((byte)(adler >> 24));
            result.WriteByte((byte)(adler >> 16));
            result.WriteByte((byte)(adler >> 8));
            result.WriteByte((byte)adler);

            return result;
        }

        /// <summary>
        /// Ends the stream's dictionary with its entries (the format's {0} takes the length of
        /// the data) and writes the data after the stream keyword; the caller ends the stream.
        /// </summary>
        internal static void StoreMemoryStream2(List<byte> data, byte[] buffer, string dictionaryFormat)
        {
            AddTextLine(string.Format(CultureInfo.InvariantCulture, dictionaryFormat, buffer.Length), data);
            AddTextLine(">>", data);
            AddTextLine("stream", data);
            data.AddRange(buffer);
        }
        #endregion

        #region Methods.Images
        /// <summary>
        /// The picture encoded in the format (JPEG with the quality, 0 to 1).
        /// </summary>
        internal static byte[] AddImageByte(byte[] imageBytes, ImageFormat format, float quality)
        {
            using (var input = new MemoryStream(imageBytes))
            using (var image = new Bitmap(input))
            using (var output = new MemoryStream())
            {
                var encoder = ImageCodecInfo.GetImageEncoders().FirstOrDefault(codec => codec.FormatID == format.Guid);
                if (encoder != null && format.Guid == ImageFormat.Jpeg.Guid)
                {
                    using (var parameters = new EncoderParameters(1))
                    {
                        parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Round(quality * 100));
                        image.Save(output, encoder, parameters);
                    }
                }
                else
                {
                    image.Save(output, format);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// The alpha of each pixel of the picture, row by row: the soft mask of its image.
        /// </summary>
        internal static byte[] GetMaskInFullTrustFromBitMap(byte[] imageBytes)
        {
            using (var input = new MemoryStream(imageBytes))
            using (var image = new Bitmap(input))
            {
                var mask = new byte[image.Width * image.Height];
                var index = 0;
                for (var y = 0; y < image.Height; y++)
                {
                    for (var x = 0; x < image.Width; x++)
                        mask[index++] = image.GetPixel(x, y).A;
                }
                return mask;
            }
        }
        #endregion
    }
}
