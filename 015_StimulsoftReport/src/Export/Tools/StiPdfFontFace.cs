#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// One face of a TrueType or OpenType font file as the exports use it: its metrics, the widths
    /// and the map of the characters to the glyphs, the glyphs that a document used, and the font
    /// file of the face alone or cut to the used glyphs.
    /// </summary>
    internal sealed class StiPdfFontFace
    {
        #region Properties
        public string FileName { get; }

        public byte[] FileData { get; }

        public string FamilyName { get; private set; }

        public bool Bold { get; private set; }

        public bool Italic { get; private set; }

        public int UnitsPerEm { get; private set; } = 1000;

        public int Ascent { get; private set; }

        public int Descent { get; private set; }

        public int LineGap { get; private set; }

        public int CapHeight { get; private set; }

        public short[] BBox { get; } = new short[4];

        public float ItalicAngle { get; private set; }

        public bool IsFixedPitch { get; private set; }

        /// <summary>
        /// Gets whether the glyphs are PostScript outlines (CFF), which are embedded as the whole
        /// OpenType file.
        /// </summary>
        public bool IsCff => tables.ContainsKey("CFF ");

        public int GlyphCount { get; private set; }

        /// <summary>
        /// Gets the glyphs that the document uses, with the character that each one shows.
        /// </summary>
        public SortedDictionary<ushort, string> UsedGlyphs { get; } = new SortedDictionary<ushort, string>();
        #endregion

        #region Fields
        private readonly int faceOffset;
        private readonly Dictionary<string, KeyValuePair<int, int>> tables = new Dictionary<string, KeyValuePair<int, int>>();
        private ushort[] advances;
        private Dictionary<uint, ushort> cmap;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the glyph of the character (0, the missing glyph, when the font has none).
        /// </summary>
        public ushort GetGlyph(uint codePoint)
        {
            if (cmap == null)
            {
                var info = StiFontReader.ScanFontFile(FileData, FamilyName, (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0));
                cmap = info?.GetCmapDictionary() ?? new Dictionary<uint, ushort>();
            }
            return cmap.TryGetValue(codePoint, out var glyph) ? glyph : (ushort)0;
        }

        /// <summary>
        /// Returns whether the font shows the character.
        /// </summary>
        public bool HasGlyph(uint codePoint)
        {
            return GetGlyph(codePoint) != 0;
        }

        /// <summary>
        /// Returns the advance of the glyph in thousandths of the size of the font.
        /// </summary>
        public float GetWidth(ushort glyph)
        {
            if (advances == null || advances.Length == 0) return 500;
            var advance = glyph < advances.Length ? advances[glyph] : advances[advances.Length - 1];
            return advance * 1000f / UnitsPerEm;
        }

        /// <summary>
        /// Returns the width of the text in thousandths of the size of the font.
        /// </summary>
        public float GetWidth(string text)
        {
            float width = 0;
            foreach (var ch in text)
                width += GetWidth(GetGlyph(ch));
            return width;
        }

        /// <summary>
        /// Returns the font file of the face: the face alone (out of a collection), and cut to the
        /// used glyphs unless wholeFont (TrueType outlines only; the others are returned whole).
        /// </summary>
        public byte[] GetFontFile(bool wholeFont)
        {
            if (IsCff || !tables.ContainsKey("glyf") || !tables.ContainsKey("loca"))
                return faceOffset == 0 ? FileData : WriteFont(null, null);

            if (wholeFont || UsedGlyphs.Count == 0)
                return faceOffset == 0 ? FileData : WriteFont(null, null);

            return Subset();
        }

        /// <summary>
        /// Returns the face with the glyphs that are not used left empty (their numbers stay, so
        /// the glyphs of the document keep theirs) and with the tables that a PDF reader does not
        /// need left out.
        /// </summary>
        private byte[] Subset()
        {
            var head = Table("head");
            var longLoca = ReadInt16(head.Key + 50) == 1;
            var loca = Table("loca");
            var glyf = Table("glyf");

            var offsets = new int[GlyphCount + 1];
            for (var index = 0; index <= GlyphCount; index++)
                offsets[index] = longLoca ? (int)ReadUInt32(loca.Key + index * 4) : ReadUInt16(loca.Key + index * 2) * 2;

            // The used glyphs, the missing glyph and the glyphs that composite glyphs are made of.
            var keep = new HashSet<int> { 0 };
            var queue = new Queue<int>();
            foreach (var glyph in UsedGlyphs.Keys)
                if (glyph < GlyphCount && keep.Add(glyph)) queue.Enqueue(glyph);
            while (queue.Count > 0)
            {
                var glyph = queue.Dequeue();
                var start = glyf.Key + offsets[glyph];
                if (offsets[glyph + 1] - offsets[glyph] < 10 || ReadInt16(start) >= 0) continue;

                var pos = start + 10;
                while (true)
                {
                    var flags = ReadUInt16(pos);
                    var component = ReadUInt16(pos + 2);
                    if (component < GlyphCount && keep.Add(component)) queue.Enqueue(component);
                    pos += 4 + ((flags & 1) != 0 ? 4 : 2);
                    if ((flags & 8) != 0) pos += 2;
                    else if ((flags & 0x40) != 0) pos += 4;
                    else if ((flags & 0x80) != 0) pos += 8;
                    if ((flags & 0x20) == 0) break;
                }
            }

            var newGlyf = new MemoryStream();
            var newLoca = new byte[(GlyphCount + 1) * 4];
            for (var glyph = 0; glyph < GlyphCount; glyph++)
            {
                WriteUInt32(newLoca, glyph * 4, (uint)newGlyf.Length);
                if (!keep.Contains(glyph)) continue;

                var length = offsets[glyph + 1] - offsets[glyph];
                if (length <= 0) continue;
                newGlyf.Write(FileData, glyf.Key + offsets[glyph], length);
                while (newGlyf.Length % 4 != 0) newGlyf.WriteByte(0);
            }
            WriteUInt32(newLoca, GlyphCount * 4, (uint)newGlyf.Length);

            var newHead = new byte[head.Value];
            Array.Copy(FileData, head.Key, newHead, 0, head.Value);
            WriteUInt32(newHead, 8, 0);
            newHead[50] = 0;
            newHead[51] = 1;

            var replaced = new Dictionary<string, byte[]> { { "head", newHead }, { "loca", newLoca }, { "glyf", newGlyf.ToArray() } };
            var kept = new HashSet<string> { "head", "hhea", "hmtx", "maxp", "loca", "glyf", "cvt ", "fpgm", "prep", "cmap", "name", "OS/2", "post" };
            return WriteFont(replaced, kept);
        }

        /// <summary>
        /// Writes a font file of the tables of the face (those of kept only when given), with the
        /// replaced tables instead of the face's.
        /// </summary>
        private byte[] WriteFont(Dictionary<string, byte[]> replaced, HashSet<string> kept)
        {
            var tags = new List<string>();
            foreach (var tag in tables.Keys)
                if (kept == null || kept.Contains(tag)) tags.Add(tag);
            tags.Sort(string.CompareOrdinal);

            var datas = new List<byte[]>();
            foreach (var tag in tags)
            {
                if (replaced != null && replaced.TryGetValue(tag, out var data))
                {
                    datas.Add(data);
                }
                else
                {
                    var table = tables[tag];
                    var copy = new byte[table.Value];
                    Array.Copy(FileData, table.Key, copy, 0, Math.Min(table.Value, FileData.Length - table.Key));
                    datas.Add(copy);
                }
            }

            var count = tags.Count;
            var power = 1;
            var log = 0;
            while (power * 2 <= count)
            {
                power *= 2;
                log++;
            }

            var header = new byte[12 + count * 16];
            WriteUInt32(header, 0, ReadUInt32(faceOffset));
            WriteUInt16(header, 4, count);
            WriteUInt16(header, 6, power * 16);
            WriteUInt16(header, 8, log);
            WriteUInt16(header, 10, count * 16 - power * 16);

            var output = new MemoryStream();
            output.Write(header, 0, header.Length);
            for (var index = 0; index < count; index++)
            {
                var data = datas[index];
                var record = 12 + index * 16;
                Encoding.ASCII.GetBytes(tags[index], 0, 4, header, record);
                WriteUInt32(header, record + 4, CheckSum(data));
                WriteUInt32(header, record + 8, (uint)output.Length);
                WriteUInt32(header, record + 12, (uint)data.Length);
                output.Write(data, 0, data.Length);
                while (output.Length % 4 != 0) output.WriteByte(0);
            }

            var bytes = output.ToArray();
            Array.Copy(header, bytes, header.Length);
            return bytes;
        }

        private static uint CheckSum(byte[] data)
        {
            uint sum = 0;
            for (var index = 0; index < data.Length; index += 4)
            {
                uint value = 0;
                for (var shift = 0; shift < 4; shift++)
                    value = (value << 8) | (index + shift < data.Length ? data[index + shift] : (byte)0);
                sum += value;
            }
            return sum;
        }

        private KeyValuePair<int, int> Table(string tag)
        {
            return tables.TryGetValue(tag, out var table) ? table : new KeyValuePair<int, int>(-1, 0);
        }

        private void Read()
        {
            var numTables = ReadUInt16(faceOffset + 4);
            for (var index = 0; index < numTables; index++)
            {
                var record = faceOffset + 12 + index * 16;
                var tag = Encoding.ASCII.GetString(FileData, record, 4);
                tables[tag] = new KeyValuePair<int, int>((int)ReadUInt32(record + 8), (int)ReadUInt32(record + 12));
            }

            var head = Table("head");
            if (head.Key >= 0)
            {
                UnitsPerEm = Math.Max(16, (int)ReadUInt16(head.Key + 18));
                for (var index = 0; index < 4; index++)
                    BBox[index] = ReadInt16(head.Key + 36 + index * 2);
                var macStyle = ReadUInt16(head.Key + 44);
                Bold = (macStyle & 1) != 0;
                Italic = (macStyle & 2) != 0;
            }

            var maxp = Table("maxp");
            if (maxp.Key >= 0) GlyphCount = ReadUInt16(maxp.Key + 4);

            var numberOfHMetrics = 0;
            var hhea = Table("hhea");
            if (hhea.Key >= 0)
            {
                Ascent = ReadInt16(hhea.Key + 4);
                Descent = ReadInt16(hhea.Key + 6);
                LineGap = ReadInt16(hhea.Key + 8);
                numberOfHMetrics = ReadUInt16(hhea.Key + 34);
            }

            var hmtx = Table("hmtx");
            if (hmtx.Key >= 0)
            {
                advances = new ushort[Math.Min(numberOfHMetrics, hmtx.Value / 4)];
                for (var index = 0; index < advances.Length; index++)
                    advances[index] = ReadUInt16(hmtx.Key + index * 4);
            }

            CapHeight = Ascent;
            var os2 = Table("OS/2");
            if (os2.Key >= 0)
            {
                var fsSelection = ReadUInt16(os2.Key + 62);
                Bold = (fsSelection & 0x20) != 0;
                Italic = (fsSelection & 0x01) != 0;
                if (ReadUInt16(os2.Key) >= 2 && os2.Value >= 90)
                    CapHeight = ReadInt16(os2.Key + 88);
            }

            var post = Table("post");
            if (post.Key >= 0)
            {
                ItalicAngle = ReadInt16(post.Key + 4) + ReadUInt16(post.Key + 6) / 65536f;
                IsFixedPitch = ReadUInt32(post.Key + 12) != 0;
            }

            FamilyName = ReadFamilyName();
        }

        private string ReadFamilyName()
        {
            var name = Table("name");
            if (name.Key < 0) return null;

            var count = ReadUInt16(name.Key + 2);
            var strings = name.Key + ReadUInt16(name.Key + 4);
            string family = null, typoFamily = null;
            for (var index = 0; index < count; index++)
            {
                var record = name.Key + 6 + index * 12;
                var platform = ReadUInt16(record);
                var language = ReadUInt16(record + 4);
                var nameId = ReadUInt16(record + 6);
                if (nameId != 1 && nameId != 16) continue;

                string value;
                if (platform == 0 || (platform == 3 && language == 0x0409))
                    value = Encoding.BigEndianUnicode.GetString(FileData, strings + ReadUInt16(record + 10), ReadUInt16(record + 8));
                else if (platform == 1 && language == 0)
                    value = Encoding.ASCII.GetString(FileData, strings + ReadUInt16(record + 10), ReadUInt16(record + 8));
                else
                    continue;

                if (nameId == 1 && family == null) family = value;
                if (nameId == 16 && typoFamily == null) typoFamily = value;
            }
            return typoFamily ?? family;
        }

        private ushort ReadUInt16(int offset)
        {
            return (ushort)((FileData[offset] << 8) | FileData[offset + 1]);
        }

        private short ReadInt16(int offset)
        {
            return (short)ReadUInt16(offset);
        }

        private uint ReadUInt32(int offset)
        {
            return (uint)((FileData[offset] << 24) | (FileData[offset + 1] << 16) | (FileData[offset + 2] << 8) | FileData[offset + 3]);
        }

        private static void WriteUInt16(byte[] data, int offset, int value)
        {
            data[offset] = (byte)(value >> 8);
            data[offset + 1] = (byte)value;
        }

        private static void WriteUInt32(byte[] data, int offset, uint value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }

        /// <summary>
        /// Returns the offsets of the faces of the font file (one for a font, several for a
        /// collection); empty when the data is no font file.
        /// </summary>
        public static List<int> GetFaceOffsets(byte[] data)
        {
            var offsets = new List<int>();
            if (data == null || data.Length < 12) return offsets;

            var tag = Encoding.ASCII.GetString(data, 0, 4);
            if (tag == "ttcf")
            {
                var count = (data[8] << 24) | (data[9] << 16) | (data[10] << 8) | data[11];
                for (var index = 0; index < count && 16 + index * 4 <= data.Length; index++)
                    offsets.Add((data[12 + index * 4] << 24) | (data[13 + index * 4] << 16) | (data[14 + index * 4] << 8) | data[15 + index * 4]);
            }
            else if (tag == "OTTO" || tag == "true" || (data[0] == 0 && data[1] == 1 && data[2] == 0 && data[3] == 0))
            {
                offsets.Add(0);
            }
            return offsets;
        }
        #endregion

        /// <summary>
        /// Reads the face at the offset of the font file.
        /// </summary>
        public StiPdfFontFace(string fileName, byte[] data, int faceOffset)
        {
            this.FileName = fileName;
            this.FileData = data;
            this.faceOffset = faceOffset;
            Read();
        }
    }
}
