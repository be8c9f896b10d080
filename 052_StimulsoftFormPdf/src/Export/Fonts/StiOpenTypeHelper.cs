using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    /// <summary>
    /// Reads the TrueType fonts of the system (the font folders of Windows, Linux and macOS): finds
    /// the face of a family and style, gives its metrics, glyphs and widths, and cuts a font file
    /// down to the glyphs that a document uses.
    /// </summary>
    internal class StiOpenTypeHelper
    {
        #region class Face
        /// <summary>
        /// One face of a font file: its own file (a face of a collection is taken out of it) and
        /// the values of its tables.
        /// </summary>
        internal sealed class Face
        {
            internal byte[] Data;
            internal string Family;
            internal bool Bold;
            internal bool Italic;
            internal int UnitsPerEm = 1000;
            internal int HheaAscender;
            internal int HheaDescender;
            internal int HheaLineGap;
            internal int TypoAscender;
            internal int TypoDescender;
            internal int TypoLineGap;
            internal int WinAscent;
            internal int WinDescent;
            internal int CapHeight;
            internal int XHeight;
            internal uint FsSelection;
            internal int StrikeoutSize;
            internal int StrikeoutPosition;
            internal int UnderlinePosition;
            internal int UnderlineThickness;
            internal int ItalicAngle;
            internal int XMin, YMin, XMax, YMax;
            internal ushort[] AdvanceWidths = new ushort[0];
            internal readonly Dictionary<int, ushort> Glyphs = new Dictionary<int, ushort>();

            internal ushort GetGlyph(int codePoint)
            {
                return Glyphs.TryGetValue(codePoint, out var glyph) ? glyph : (ushort)0;
            }

            /// <summary>
            /// The advance width of the glyph in thousandths of the em.
            /// </summary>
            internal int GetWidth(ushort glyph)
            {
                if (AdvanceWidths.Length == 0)
                    return 0;

                var width = glyph < AdvanceWidths.Length ? AdvanceWidths[glyph] : AdvanceWidths[AdvanceWidths.Length - 1];
                return Scale(width);
            }

            internal int Scale(int value)
            {
                return (int)Math.Round(value * 1000.0 / UnitsPerEm);
            }
        }

        private sealed class FaceEntry
        {
            internal string FileName;
            internal int Offset;
            internal string Family;
            internal bool Bold;
            internal bool Italic;
        }
        #endregion

        #region Fields
        private static readonly object lockIndex = new object();
        private static List<FaceEntry> index;
        private static readonly Dictionary<string, Face> faces = new Dictionary<string, Face>();
        #endregion

        #region Methods
        /// <summary>
        /// The face of the family with the style, else the family's regular face, else a sans
        /// serif face; null when the system holds no TrueType font.
        /// </summary>
        internal static Face GetFace(string family, bool bold, bool italic)
        {
            lock (lockIndex)
            {
                var key = $"{family}|{bold}|{italic}";
                if (faces.TryGetValue(key, out var face))
                    return face;

                var entry = FindEntry(family, bold, italic)
                    ?? FindEntry("Arial", bold, italic)
                    ?? FindEntry("DejaVu Sans", bold, italic)
                    ?? GetIndex().FirstOrDefault();

                face = entry != null ? ReadFace(entry) : null;
                faces[key] = face;
                return face;
            }
        }

        private static FaceEntry FindEntry(string family, bool bold, bool italic)
        {
            var entries = GetIndex().Where(e => string.Equals(e.Family, family, StringComparison.OrdinalIgnoreCase)).ToList();
            return entries.FirstOrDefault(e => e.Bold == bold && e.Italic == italic)
                ?? entries.FirstOrDefault(e => !e.Bold && !e.Italic)
                ?? entries.FirstOrDefault();
        }

        private static List<FaceEntry> GetIndex()
        {
            if (index != null)
                return index;

            index = new List<FaceEntry>();
            var folders = new[]
            {
                Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
                "/usr/share/fonts", "/usr/local/share/fonts",
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts"),
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/fonts"),
                "/Library/Fonts", "/System/Library/Fonts"
            };

            foreach (var folder in folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f)))
            {
                foreach (var file in Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories))
                {
                    var extension = System.IO.Path.GetExtension(file).ToLowerInvariant();
                    if (extension != ".ttf" && extension != ".ttc")
                        continue;

                    try
                    {
                        var data = File.ReadAllBytes(file);
                        foreach (var offset in GetFaceOffsets(data))
                        {
                            var tables = ReadTables(data, offset);
                            if (!tables.ContainsKey("glyf") || !tables.ContainsKey("name"))
                                continue;

                            ReadNames(data, tables, out var familyName, out var subfamily);
                            var macStyle = tables.ContainsKey("head") ? ReadUInt16(data, tables["head"][0] + 44) : 0;
                            index.Add(new FaceEntry
                            {
                                FileName = file,
                                Offset = offset,
                                Family = familyName,
                                Bold = (macStyle & 1) != 0 || subfamily.IndexOf("Bold", StringComparison.OrdinalIgnoreCase) >= 0,
                                Italic = (macStyle & 2) != 0 || subfamily.IndexOf("Italic", StringComparison.OrdinalIgnoreCase) >= 0 || subfamily.IndexOf("Oblique", StringComparison.OrdinalIgnoreCase) >= 0
                            });
                        }
                    }
                    catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentOutOfRangeException || e is IndexOutOfRangeException)
                    {
                    }
                }
            }
            return index;
        }

        private static IEnumerable<int> GetFaceOffsets(byte[] data)
        {
            if (Encoding.ASCII.GetString(data, 0, 4) != "ttcf")
                return new[] { 0 };

            var count = (int)ReadUInt32(data, 8);
            return Enumerable.Range(0, count).Select(i => (int)ReadUInt32(data, 12 + i * 4));
        }

        /// <summary>
        /// The tables of the face at the offset: their tag, offset and length.
        /// </summary>
        private static Dictionary<string, int[]> ReadTables(byte[] data, int offset)
        {
            var tables = new Dictionary<string, int[]>();
            var count = ReadUInt16(data, offset + 4);
            for (var i = 0; i < count; i++)
            {
                var record = offset + 12 + i * 16;
                var tag = Encoding.ASCII.GetString(data, record, 4);
                tables[tag] = new[] { (int)ReadUInt32(data, record + 8), (int)ReadUInt32(data, record + 12) };
            }
            return tables;
        }

        private static void ReadNames(byte[] data, Dictionary<string, int[]> tables, out string family, out string subfamily)
        {
            family = null;
            subfamily = string.Empty;

            var table = tables["name"][0];
            var count = ReadUInt16(data, table + 2);
            var strings = table + ReadUInt16(data, table + 4);
            for (var i = 0; i < count; i++)
            {
                var record = table + 6 + i * 12;
                var platform = ReadUInt16(data, record);
                var nameId = ReadUInt16(data, record + 6);
                if (nameId != 1 && nameId != 2)
                    continue;

                var length = ReadUInt16(data, record + 8);
                var start = strings + ReadUInt16(data, record + 10);
                var text = platform == 1
                    ? Encoding.ASCII.GetString(data, start, length)
                    : Encoding.BigEndianUnicode.GetString(data, start, length);

                // The Windows names come first when a font has both.
                if (nameId == 1 && (family == null || platform == 3))
                    family = text;
                else if (nameId == 2 && (subfamily.Length == 0 || platform == 3))
                    subfamily = text;
            }
            family = family ?? string.Empty;
        }

        private static Face ReadFace(FaceEntry entry)
        {
            var fileData = File.ReadAllBytes(entry.FileName);
            var data = entry.Offset == 0 && Encoding.ASCII.GetString(fileData, 0, 4) != "ttcf"
                ? fileData
                : ExtractFace(fileData, entry.Offset);

            var tables = ReadTables(data, 0);
            var face = new Face
            {
                Data = data,
                Family = entry.Family,
                Bold = entry.Bold,
                Italic = entry.Italic
            };

            if (tables.TryGetValue("head", out var head))
            {
                face.UnitsPerEm = ReadUInt16(data, head[0] + 18);
                face.XMin = ReadInt16(data, head[0] + 36);
                face.YMin = ReadInt16(data, head[0] + 38);
                face.XMax = ReadInt16(data, head[0] + 40);
                face.YMax = ReadInt16(data, head[0] + 42);
            }

            var metricsCount = 0;
            if (tables.TryGetValue("hhea", out var hhea))
            {
                face.HheaAscender = ReadInt16(data, hhea[0] + 4);
                face.HheaDescender = ReadInt16(data, hhea[0] + 6);
                face.HheaLineGap = ReadInt16(data, hhea[0] + 8);
                metricsCount = ReadUInt16(data, hhea[0] + 34);
            }

            if (tables.TryGetValue("hmtx", out var hmtx))
            {
                face.AdvanceWidths = new ushort[metricsCount];
                for (var i = 0; i < metricsCount; i++)
                    face.AdvanceWidths[i] = ReadUInt16(data, hmtx[0] + i * 4);
            }

            if (tables.TryGetValue("OS/2", out var os2))
            {
                var version = ReadUInt16(data, os2[0]);
                face.StrikeoutSize = ReadInt16(data, os2[0] + 26);
                face.StrikeoutPosition = ReadInt16(data, os2[0] + 28);
                face.FsSelection = ReadUInt16(data, os2[0] + 62);
                face.TypoAscender = ReadInt16(data, os2[0] + 68);
                face.TypoDescender = ReadInt16(data, os2[0] + 70);
                face.TypoLineGap = ReadInt16(data, os2[0] + 72);
                face.WinAscent = ReadUInt16(data, os2[0] + 74);
                face.WinDescent = ReadUInt16(data, os2[0] + 76);
                if (version >= 2 && os2[1] >= 90)
                {
                    face.XHeight = ReadInt16(data, os2[0] + 86);
                    face.CapHeight = ReadInt16(data, os2[0] + 88);
                }
            }
            else
            {
                face.TypoAscender = face.WinAscent = face.HheaAscender;
                face.TypoDescender = face.HheaDescender;
                face.WinDescent = -face.HheaDescender;
            }
            if (face.CapHeight == 0)
                face.CapHeight = face.HheaAscender;

            if (tables.TryGetValue("post", out var post))
            {
                face.ItalicAngle = ReadInt16(data, post[0] + 4);
                face.UnderlinePosition = ReadInt16(data, post[0] + 8);
                face.UnderlineThickness = ReadInt16(data, post[0] + 10);
            }

            if (tables.TryGetValue("cmap", out var cmap))
                ReadCmap(data, cmap[0], face.Glyphs);

            return face;
        }

        /// <summary>
        /// Reads the Unicode subtable of the cmap: format 12 (all planes) when the font has one,
        /// else format 4 (the basic plane).
        /// </summary>
        private static void ReadCmap(byte[] data, int table, Dictionary<int, ushort> glyphs)
        {
            var count = ReadUInt16(data, table + 2);
            var format4 = -1;
            var format12 = -1;
            for (var i = 0; i < count; i++)
            {
                var record = table + 4 + i * 8;
                var platform = ReadUInt16(data, record);
                var encoding = ReadUInt16(data, record + 2);
                var subtable = table + (int)ReadUInt32(data, record + 4);
                var format = ReadUInt16(data, subtable);
                var isUnicode = platform == 0 || (platform == 3 && (encoding == 1 || encoding == 10));
                if (!isUnicode)
                    continue;

                if (format == 12)
                    format12 = subtable;
                else if (format == 4 && format4 < 0)
                    format4 = subtable;
            }

            if (format12 >= 0)
            {
                var groups = (int)ReadUInt32(data, format12 + 12);
                for (var i = 0; i < groups; i++)
                {
                    var group = format12 + 16 + i * 12;
                    var start = (int)ReadUInt32(data, group);
                    var end = (int)ReadUInt32(data, group + 4);
                    var glyph = (int)ReadUInt32(data, group + 8);
                    for (var code = start; code <= end && code < 0x110000; code++)
                        glyphs[code] = (ushort)(glyph + code - start);
                }
            }
            else if (format4 >= 0)
            {
                var segments = ReadUInt16(data, format4 + 6) / 2;
                var ends = format4 + 14;
                var starts = ends + segments * 2 + 2;
                var deltas = starts + segments * 2;
                var rangeOffsets = deltas + segments * 2;
                for (var s = 0; s < segments; s++)
                {
                    var end = ReadUInt16(data, ends + s * 2);
                    var start = ReadUInt16(data, starts + s * 2);
                    var delta = ReadInt16(data, deltas + s * 2);
                    var rangeOffset = ReadUInt16(data, rangeOffsets + s * 2);
                    for (var code = start; code <= end && code != 0xFFFF; code++)
                    {
                        int glyph;
                        if (rangeOffset == 0)
                        {
                            glyph = (code + delta) & 0xFFFF;
                        }
                        else
                        {
                            var position = rangeOffsets + s * 2 + rangeOffset + (code - start) * 2;
                            glyph = ReadUInt16(data, position);
                            if (glyph != 0)
                                glyph = (glyph + delta) & 0xFFFF;
                        }
                        if (glyph != 0)
                            glyphs[code] = (ushort)glyph;
                    }
                }
            }
        }

        /// <summary>
        /// A face of a collection as a font file of its own.
        /// </summary>
        private static byte[] ExtractFace(byte[] data, int offset)
        {
            var tables = ReadTables(data, offset);
            return BuildFont(tables.ToDictionary(t => t.Key, t => Slice(data, t.Value[0], t.Value[1])));
        }

        /// <summary>
        /// Cuts the font down to the glyphs of the list (and the glyphs their composite glyphs are
        /// made of): the other glyphs keep their numbers but lose their outlines.
        /// </summary>
        internal void ReduceFontSize(ref byte[] fontData, string fontName, bool removeUnusedGlyphs, ushort[] glyphList, ushort[] glyphRtfList)
        {
            if (!removeUnusedGlyphs || fontData == null || glyphList == null)
                return;

            var tables = ReadTables(fontData, 0);
            if (!tables.ContainsKey("glyf") || !tables.ContainsKey("loca") || !tables.ContainsKey("head") || !tables.ContainsKey("maxp"))
                return;

            var data = fontData;
            var glyphCount = ReadUInt16(data, tables["maxp"][0] + 4);
            var longOffsets = ReadInt16(data, tables["head"][0] + 50) != 0;
            var loca = tables["loca"][0];
            var glyf = tables["glyf"][0];

            int GlyphOffset(int glyph) => longOffsets ? (int)ReadUInt32(data, loca + glyph * 4) : ReadUInt16(data, loca + glyph * 2) * 2;

            var used = new HashSet<int> { 0 };
            var stack = new Stack<int>(glyphList.Concat(glyphRtfList ?? new ushort[0]).Where(g => g != 65535 && g < glyphCount).Select(g => (int)g));
            while (stack.Count > 0)
            {
                var glyph = stack.Pop();
                if (!used.Add(glyph) && glyph != 0)
                    continue;

                var start = GlyphOffset(glyph);
                var end = GlyphOffset(glyph + 1);
                // A negative count of contours marks a composite glyph: its parts are glyphs too.
                if (end - start < 10 || ReadInt16(data, glyf + start) >= 0)
                    continue;

                var position = glyf + start + 10;
                while (true)
                {
                    var flags = ReadUInt16(data, position);
                    var component = ReadUInt16(data, position + 2);
                    if (component < glyphCount && !used.Contains(component))
                        stack.Push(component);

                    position += 4 + ((flags & 1) != 0 ? 4 : 2);
                    if ((flags & 8) != 0) position += 2;
                    else if ((flags & 0x40) != 0) position += 4;
                    else if ((flags & 0x80) != 0) position += 8;

                    if ((flags & 0x20) == 0)
                        break;
                }
            }

            var newGlyf = new MemoryStream();
            var offsets = new int[glyphCount + 1];
            for (var glyph = 0; glyph < glyphCount; glyph++)
            {
                offsets[glyph] = (int)newGlyf.Length;
                if (!used.Contains(glyph))
                    continue;

                var start = GlyphOffset(glyph);
                var length = GlyphOffset(glyph + 1) - start;
                newGlyf.Write(data, glyf + start, length);
                // Short offsets count words, so each glyph starts at an even offset.
                if (newGlyf.Length % 2 != 0)
                    newGlyf.WriteByte(0);
            }
            offsets[glyphCount] = (int)newGlyf.Length;

            var newLoca = new MemoryStream();
            foreach (var offset in offsets)
            {
                if (longOffsets)
                    WriteUInt32(newLoca, (uint)offset);
                else
                    WriteUInt16(newLoca, (ushort)(offset / 2));
            }

            var newTables = tables.ToDictionary(t => t.Key, t => Slice(data, t.Value[0], t.Value[1]));
            newTables["glyf"] = newGlyf.ToArray();
            newTables["loca"] = newLoca.ToArray();
            fontData = BuildFont(newTables);
        }

        /// <summary>
        /// Writes a font file of the tables, each at an offset that is a multiple of four, with
        /// the sums of the tables and the sum adjustment of the head table.
        /// </summary>
        private static byte[] BuildFont(Dictionary<string, byte[]> tables)
        {
            var tags = tables.Keys.OrderBy(t => t, StringComparer.Ordinal).ToList();
            var result = new MemoryStream();
            WriteUInt32(result, 0x00010000);
            WriteUInt16(result, (ushort)tags.Count);
            var power = 1;
            var log = 0;
            while (power * 2 <= tags.Count)
            {
                power *= 2;
                log++;
            }
            WriteUInt16(result, (ushort)(power * 16));
            WriteUInt16(result, (ushort)log);
            WriteUInt16(result, (ushort)(tags.Count * 16 - power * 16));

            if (tables.TryGetValue("head", out var head) && head.Length >= 12)
            {
                head = (byte[])head.Clone();
                Array.Clear(head, 8, 4);
                tables["head"] = head;
            }

            var offset = 12 + tags.Count * 16;
            foreach (var tag in tags)
            {
                var table = tables[tag];
                result.Write(Encoding.ASCII.GetBytes(tag), 0, 4);
                WriteUInt32(result, CheckSum(table));
                WriteUInt32(result, (uint)offset);
                WriteUInt32(result, (uint)table.Length);
                offset += (table.Length + 3) & ~3;
            }
            foreach (var tag in tags)
            {
                var table = tables[tag];
                result.Write(table, 0, table.Length);
                while (result.Length % 4 != 0)
                    result.WriteByte(0);
            }

            var font = result.ToArray();
            if (head != null)
            {
                var headOffset = 12 + tags.IndexOf("head") * 16;
                var position = (int)ReadUInt32(font, headOffset + 8);
                var adjustment = unchecked(0xB1B0AFBA - CheckSum(font));
                font[position + 8] = (byte)(adjustment >> 24);
                font[position + 9] = (byte)(adjustment >> 16);
                font[position + 10] = (byte)(adjustment >> 8);
                font[position + 11] = (byte)adjustment;
            }
            return font;
        }

        private static uint CheckSum(byte[] data)
        {
            uint sum = 0;
            for (var i = 0; i < data.Length; i += 4)
            {
                uint value = 0;
                for (var j = 0; j < 4; j++)
                    value = (value << 8) | (i + j < data.Length ? data[i + j] : 0u);
                sum = unchecked(sum + value);
            }
            return sum;
        }

        private static byte[] Slice(byte[] data, int offset, int length)
        {
            var slice = new byte[length];
            Array.Copy(data, offset, slice, 0, Math.Min(length, data.Length - offset));
            return slice;
        }

        private static ushort ReadUInt16(byte[] data, int offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }

        private static short ReadInt16(byte[] data, int offset)
        {
            return (short)ReadUInt16(data, offset);
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            return ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
        }

        private static void WriteUInt16(Stream stream, ushort value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        private static void WriteUInt32(Stream stream, uint value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
        #endregion
    }
}
