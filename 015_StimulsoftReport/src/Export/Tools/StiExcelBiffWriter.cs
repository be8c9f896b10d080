#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using OpenMcdf;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes sheets as the binary workbook of Excel 97 to 2003 (BIFF8, [MS-XLS]) in the Workbook
    /// stream of a compound file: the fonts, formats, colors and cell formats of the cells, the
    /// shared strings, numbers, merged cells, column widths and row heights, page breaks and the
    /// protection of the sheets. Pictures and hyperlinks are not written.
    /// </summary>
    internal sealed class StiExcelBiffWriter
    {
        #region Fields
        private readonly StiExcelExportSettings settings;
        private readonly List<string> fonts = new List<string>();
        private readonly List<byte[]> fontRecords = new List<byte[]>();
        private readonly List<string> formats = new List<string>();
        private readonly List<byte[]> xfs = new List<byte[]>();
        private readonly List<Color> palette = new List<Color>();
        private readonly List<string> strings = new List<string>();
        private readonly Dictionary<string, int> stringIndexes = new Dictionary<string, int>();
        #endregion

        #region Methods
        public static void Write(StiReport report, List<StiExportSheet> sheets, Stream stream, StiExcelExportSettings settings)
        {
            var workbook = new StiExcelBiffWriter(settings).GetWorkbook(sheets);

            var file = new MemoryStream();
            using (var root = RootStorage.Create(file, OpenMcdf.Version.V3, StorageModeFlags.LeaveOpen))
            {
                using (var workbookStream = root.CreateStream("Workbook"))
                    workbookStream.Write(workbook, 0, workbook.Length);
                root.Flush(false);
            }
            file.WriteTo(stream);
        }

        private byte[] GetWorkbook(List<StiExportSheet> sheets)
        {
            // The default font four times (the fifth font is never named), 15 style formats and
            // the default cell format.
            for (var index = 0; index < 4; index++) GetFont(null, Color.Black);
            for (var index = 0; index < 15; index++) xfs.Add(Xf(0, 0, 0xFFF5, 0x20, 0, 0, 0, 0, 0, 0));
            xfs.Add(Xf(0, 0, 0x0001, 0x20, 0, 0, 0, 0, 0, 0));

            var protect = settings.RestrictEditing != StiExcel2007RestrictEditing.No;
            var sheetDatas = sheets.Select(sheet => GetSheet(sheet, protect, sheets.IndexOf(sheet) == 0)).ToList();

            var globals = new MemoryStream();
            Record(globals, 0x0809, Bof(0x0005));
            Record(globals, 0x0042, U16(1200));
            Record(globals, 0x003D, Concat(U16(0), U16(0), U16(0x4000), U16(0x2000), U16(0x0038), U16(0), U16(0), U16(1), U16(600)));
            if (protect)
            {
                Record(globals, 0x0012, U16(1));
                Record(globals, 0x0013, U16(string.IsNullOrEmpty(settings.ProtectionPassword) ? 0 : StiExcel2007ExportService.GetPasswordHash(settings.ProtectionPassword)));
            }
            foreach (var font in fontRecords) Record(globals, 0x0031, font);
            for (var index = 0; index < formats.Count; index++)
                Record(globals, 0x041E, Concat(U16(164 + index), LongString(formats[index])));
            foreach (var xf in xfs) Record(globals, 0x00E0, xf);
            Record(globals, 0x0293, Concat(U16(0x8000), new byte[] { 0, 0xFF }));
            if (palette.Count > 0)
            {
                var colors = new List<byte[]> { U16(56) };
                for (var index = 0; index < 56; index++)
                {
                    var color = index < palette.Count ? palette[index] : Color.White;
                    colors.Add(new byte[] { color.R, color.G, color.B, 0 });
                }
                Record(globals, 0x0092, Concat(colors.ToArray()));
            }

            // The sheets follow the globals; their places are known once the names are written.
            var boundSheetsAt = globals.Length;
            var names = sheets.Select((s, i) => s.Name.Length > 31 ? s.Name.Substring(0, 31) : s.Name).ToList();
            for (var index = 0; index < names.Count; index++)
            {
                for (var number = 2; names.Take(index).Contains(names[index], StringComparer.OrdinalIgnoreCase); number++)
                    names[index] = sheets[index].Name.Substring(0, Math.Min(sheets[index].Name.Length, 27)) + " " + number;
                Record(globals, 0x0085, Concat(U32(0), new byte[] { 0, 0 }, ShortString(names[index])));
            }
            WriteSst(globals);
            Record(globals, 0x000A, new byte[0]);

            var bytes = new MemoryStream();
            globals.WriteTo(bytes);
            var position = bytes.Length;
            var positions = new List<long>();
            foreach (var sheetData in sheetDatas)
            {
                positions.Add(position);
                bytes.Write(sheetData, 0, sheetData.Length);
                position += sheetData.Length;
            }

            var result = bytes.ToArray();
            var at = (int)boundSheetsAt;
            for (var index = 0; index < names.Count; index++)
            {
                Array.Copy(U32((uint)positions[index]), 0, result, at + 4, 4);
                at += 4 + 6 + 2 + (names[index].Length * 2);
            }
            return result;
        }

        private byte[] GetSheet(StiExportSheet sheet, bool protect, bool first)
        {
            var stream = new MemoryStream();
            Record(stream, 0x0809, Bof(0x0010));
            var rows = Math.Min(sheet.Rows.Count, 65536);
            var columns = Math.Min(sheet.Columns.Count, 256);
            Record(stream, 0x0200, Concat(U32(0), U32((uint)rows), U16(0), U16(columns), U16(0)));

            for (var index = 0; index < columns; index++)
            {
                var width = (int)Math.Min(65535, sheet.Columns[index] * 0.96 / 7 * 256 + 182);
                Record(stream, 0x007D, Concat(U16(index), U16(index), U16(width), U16(15), U16(0), U16(0)));
            }

            var byRow = sheet.Cells.Where(c => c.Row < rows && c.Column < columns).GroupBy(c => c.Row).ToDictionary(g => g.Key, g => g.OrderBy(c => c.Column).ToList());
            var editable = settings.RestrictEditing == StiExcel2007RestrictEditing.ExceptEditableFields;
            for (var row = 0; row < rows; row++)
            {
                var height = (int)Math.Min(8190, Math.Round(sheet.Rows[row] * 0.72 * 20));
                Record(stream, 0x0208, Concat(U16(row), U16(0), U16(columns), U16(height), U16(0), U16(0), U32(0x000F0140)));
            }
            for (var row = 0; row < rows; row++)
            {
                if (!byRow.TryGetValue(row, out var cells)) continue;
                foreach (var cell in cells)
                {
                    var xf = GetXf(cell, editable && cell.Editable);
                    if (cell.Number != null)
                        Record(stream, 0x0203, Concat(U16(row), U16(cell.Column), U16(xf), BitConverter.GetBytes(cell.Number.Value)));
                    else if (!string.IsNullOrEmpty(cell.Text))
                        Record(stream, 0x00FD, Concat(U16(row), U16(cell.Column), U16(xf), U32((uint)GetString(cell.Text))));
                    else
                        Record(stream, 0x0201, Concat(U16(row), U16(cell.Column), U16(xf)));

                    for (var x = cell.Column + 1; x <= cell.Column + cell.ColumnSpan && x < columns; x++)
                        Record(stream, 0x0201, Concat(U16(row), U16(x), U16(xf)));
                }
            }

            if (settings.ExportPageBreaks && sheet.PageBreaks.Count > 0)
            {
                var breaks = new List<byte[]> { U16(sheet.PageBreaks.Count) };
                foreach (var row in sheet.PageBreaks) breaks.Add(Concat(U16(row), U16(0), U16(255)));
                Record(stream, 0x001B, Concat(breaks.ToArray()));
            }

            if (protect)
            {
                Record(stream, 0x0012, U16(1));
                Record(stream, 0x0063, U16(1));
                Record(stream, 0x00DD, U16(1));
                Record(stream, 0x0013, U16(string.IsNullOrEmpty(settings.ProtectionPassword) ? 0 : StiExcel2007ExportService.GetPasswordHash(settings.ProtectionPassword)));
            }

            Record(stream, 0x023E, Concat(U16(first ? 0x06B4 : 0x04B4), U16(0), U16(0), U16(64), U16(0), U16(0), U16(0), U32(0)));

            var merged = sheet.Cells.Where(c => (c.RowSpan > 0 || c.ColumnSpan > 0) && c.Row < rows && c.Column < columns).ToList();
            for (var start = 0; start < merged.Count; start += 1026)
            {
                var block = merged.Skip(start).Take(1026).ToList();
                var ranges = new List<byte[]> { U16(block.Count) };
                foreach (var cell in block)
                    ranges.Add(Concat(U16(cell.Row), U16(Math.Min(rows - 1, cell.Row + cell.RowSpan)), U16(cell.Column), U16(Math.Min(columns - 1, cell.Column + cell.ColumnSpan))));
                Record(stream, 0x00E5, Concat(ranges.ToArray()));
            }

            Record(stream, 0x000A, new byte[0]);
            return stream.ToArray();
        }

        /// <summary>
        /// Writes the shared strings, cut into CONTINUE records at the length of a record.
        /// </summary>
        private void WriteSst(Stream stream)
        {
            var records = new List<MemoryStream> { new MemoryStream() };
            var current = records[0];
            current.Write(U32((uint)strings.Count), 0, 4);
            current.Write(U32((uint)strings.Count), 0, 4);
            foreach (var text in strings)
            {
                if (current.Length + 3 + 2 > 8224)
                {
                    current = new MemoryStream();
                    records.Add(current);
                }
                current.Write(U16(text.Length), 0, 2);
                current.WriteByte(1);
                var chars = Encoding.Unicode.GetBytes(text);
                var offset = 0;
                while (offset < chars.Length)
                {
                    var room = (int)((8224 - current.Length) / 2 * 2);
                    if (room <= 0)
                    {
                        current = new MemoryStream();
                        records.Add(current);
                        current.WriteByte(1);
                        continue;
                    }
                    var count = Math.Min(room, chars.Length - offset);
                    current.Write(chars, offset, count);
                    offset += count;
                }
            }
            Record(stream, 0x00FC, records[0].ToArray());
            foreach (var record in records.Skip(1))
                Record(stream, 0x003C, record.ToArray());
        }

        private int GetString(string text)
        {
            if (text.Length > 32767) text = text.Substring(0, 32767);
            if (!stringIndexes.TryGetValue(text, out var index))
            {
                index = strings.Count;
                strings.Add(text);
                stringIndexes[text] = index;
            }
            return index;
        }

        /// <summary>
        /// Returns the index of the cell format of the cell.
        /// </summary>
        private int GetXf(StiExportSheet.Cell cell, bool unlocked)
        {
            var format = 0;
            if (cell.NumberFormat != null)
            {
                var index = formats.IndexOf(cell.NumberFormat);
                if (index < 0)
                {
                    formats.Add(cell.NumberFormat);
                    index = formats.Count - 1;
                }
                format = 164 + index;
            }

            byte[] xf;
            if (!settings.ExportObjectFormatting)
            {
                xf = Xf(0, format, unlocked ? 0 : 1, 0x20, 0, 0, 0, 0, 0, 0);
            }
            else
            {
                var font = GetFont(cell.Font, cell.TextColor);
                var horizontal = cell.HorAlignment == StiTextHorAlignment.Center ? 2 : cell.HorAlignment == StiTextHorAlignment.Right ? 3 : cell.HorAlignment == StiTextHorAlignment.Width ? 5 : 1;
                var vertical = cell.VertAlignment == StiVertAlignment.Center ? 1 : cell.VertAlignment == StiVertAlignment.Bottom ? 2 : 0;
                var alignment = horizontal | (cell.WordWrap ? 0x08 : 0) | (vertical << 4);
                var angle = (int)Math.Round(cell.Angle) % 360;
                if (angle < 0) angle += 360;
                var rotation = angle > 0 && angle <= 90 ? angle : angle >= 270 ? 90 + 360 - angle : 0;

                int left = 0, right = 0, top = 0, bottom = 0, leftColor = 0, rightColor = 0, topColor = 0, bottomColor = 0;
                var border = cell.Border;
                if (border != null)
                {
                    foreach (var side in new[] { StiBorderSides.Left, StiBorderSides.Right, StiBorderSides.Top, StiBorderSides.Bottom })
                    {
                        if ((cell.Sides & side) == 0) continue;
                        var sideBorder = border is StiAdvancedBorder advanced
                            ? (side == StiBorderSides.Left ? advanced.LeftSide : side == StiBorderSides.Right ? advanced.RightSide : side == StiBorderSides.Top ? advanced.TopSide : advanced.BottomSide)
                            : (border.Side & side) != 0 ? new StiBorderSide(border.Color, border.Size, border.Style) : null;
                        if (sideBorder == null) continue;

                        var line = GetLine(sideBorder.Style, sideBorder.Size);
                        var color = GetColor(sideBorder.Color);
                        switch (side)
                        {
                            case StiBorderSides.Left: left = line; leftColor = color; break;
                            case StiBorderSides.Right: right = line; rightColor = color; break;
                            case StiBorderSides.Top: top = line; topColor = color; break;
                            default: bottom = line; bottomColor = color; break;
                        }
                    }
                }

                var back = cell.BackColor;
                var pattern = back.A > 0 ? 1 : 0;
                var fore = back.A > 0 ? GetColor(back) : 64;

                var flags = unlocked ? 0 : 1;
                var xfBytes = Concat(U16(font), U16(format), U16(flags), new byte[] { (byte)alignment, (byte)rotation, 0, 0xFC },
                    U32((uint)(left | (right << 4) | (top << 8) | (bottom << 12) | (leftColor << 16) | (rightColor << 23))),
                    U32((uint)(topColor | (bottomColor << 7) | (pattern << 26))),
                    U16(fore | (65 << 7)));
                xf = xfBytes;
            }

            for (var index = 0; index < xfs.Count; index++)
                if (xfs[index].SequenceEqual(xf)) return index;
            xfs.Add(xf);
            return xfs.Count - 1;
        }

        private static int GetLine(StiPenStyle style, double size)
        {
            switch (style)
            {
                case StiPenStyle.None: return 0;
                case StiPenStyle.Dash: return size > 1 ? 8 : 3;
                case StiPenStyle.Dot: return 4;
                case StiPenStyle.DashDot: return size > 1 ? 10 : 9;
                case StiPenStyle.DashDotDot: return size > 1 ? 12 : 11;
                case StiPenStyle.Double: return 6;
                default: return size >= 3 ? 5 : size > 1 ? 2 : 1;
            }
        }

        /// <summary>
        /// Returns the index of the color in the palette of the workbook (8 to 63); the nearest
        /// color of the palette when it is full.
        /// </summary>
        private int GetColor(Color color)
        {
            color = Color.FromArgb(255, color);
            var index = palette.FindIndex(c => c.ToArgb() == color.ToArgb());
            if (index < 0)
            {
                if (palette.Count < 56)
                {
                    palette.Add(color);
                    index = palette.Count - 1;
                }
                else
                {
                    index = palette.Select((c, i) => new { Index = i, Distance = Math.Abs(c.R - color.R) + Math.Abs(c.G - color.G) + Math.Abs(c.B - color.B) })
                        .OrderBy(c => c.Distance).First().Index;
                }
            }
            return index + 8;
        }

        /// <summary>
        /// Returns the index of the font (the default font for none) as the cell formats name it.
        /// </summary>
        private int GetFont(Font font, Color color)
        {
            var name = font == null ? "Arial" : font.OriginalFontName ?? font.Name;
            var size = font?.SizeInPoints ?? 10;
            var key = $"{name}|{size}|{font?.Style}|{color.ToArgb()}";
            var index = fontRecords.Count >= 4 ? fonts.IndexOf(key) : -1;
            if (index < 0)
            {
                var grbit = (font?.Italic == true ? 0x02 : 0) | (font?.Strikeout == true ? 0x08 : 0);
                var icv = font == null ? 0x7FFF : GetColor(color);
                fontRecords.Add(Concat(U16((int)Math.Round(size * 20)), U16(grbit), U16(icv), U16(font?.Bold == true ? 700 : 400), U16(0),
                    new byte[] { (byte)(font?.Underline == true ? 1 : 0), 0, 1, 0 }, ShortString(name)));
                fonts.Add(key);
                index = fonts.Count - 1;
            }
            return index < 4 ? index : index + 1;
        }

        private static byte[] Xf(int font, int format, int flags, int alignment, int rotation, int borders1, int borders2, int pattern, int fore, int back)
        {
            return Concat(U16(font), U16(format), U16(flags), new byte[] { (byte)alignment, (byte)rotation, 0, (byte)(flags == 0xFFF5 ? 0 : 0xFC) },
                U32((uint)borders1), U32((uint)(borders2 | (pattern << 26))), U16(64 | (65 << 7)));
        }

        private static byte[] Bof(int type)
        {
            return Concat(U16(0x0600), U16(type), U16(0x0DBB), U16(0x07CC), U32(0x00000041), U32(0x00000006));
        }

        private static void Record(Stream stream, int type, byte[] data)
        {
            stream.Write(U16(type), 0, 2);
            stream.Write(U16(data.Length), 0, 2);
            stream.Write(data, 0, data.Length);
        }

        private static byte[] ShortString(string text)
        {
            if (text.Length > 255) text = text.Substring(0, 255);
            return Concat(new[] { (byte)text.Length, (byte)1 }, Encoding.Unicode.GetBytes(text));
        }

        private static byte[] LongString(string text)
        {
            return Concat(U16(text.Length), new byte[] { 1 }, Encoding.Unicode.GetBytes(text));
        }

        private static byte[] U16(int value)
        {
            return new[] { (byte)value, (byte)(value >> 8) };
        }

        private static byte[] U32(uint value)
        {
            return BitConverter.GetBytes(value);
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
        #endregion

        private StiExcelBiffWriter(StiExcelExportSettings settings)
        {
            this.settings = settings;
        }
    }
}
