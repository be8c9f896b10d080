using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Reads the tables of TrueType and OpenType font files (and collections) which text shaping
    /// and font substitution need: the character to glyph map, the names and the OS/2 flags.
    /// </summary>
    public static class StiFontReader
    {
        #region class StiGlyphInfo
        /// <summary>
        /// One glyph of a shaped run: the glyph id in the font, the index of the source character
        /// (cluster), the Unicode code point and the feature bits set by the shapers.
        /// </summary>
        public struct StiGlyphInfo
        {
            public ushort GlyphId { get; set; }

            public int Cluster { get; set; }

            public uint CodePoint { get; set; }

            public int FeatureMask { get; set; }

            public override string ToString()
            {
                return $"U+{CodePoint:X4} gid={GlyphId} cluster={Cluster}";
            }

            public StiGlyphInfo(ushort glyphId, int cluster, uint codePoint)
            {
                this.GlyphId = glyphId;
                this.Cluster = cluster;
                this.CodePoint = codePoint;
                this.FeatureMask = 0;
            }
        }
        #endregion

        #region class StiOS2Table
        /// <summary>
        /// The fields of the OS/2 table which are used.
        /// </summary>
        public class StiOS2Table
        {
            public ushort Version { get; set; }

            public ushort WeightClass { get; set; }

            /// <summary>
            /// Bit 0 - italic, bit 5 - bold, bit 6 - regular.
            /// </summary>
            public ushort FsSelection { get; set; }
        }
        #endregion

        #region class TtfInfo
        /// <summary>
        /// One face of a font file.
        /// </summary>
        public class TtfInfo
        {
            public string FamilyName { get; set; }

            public string SubfamilyName { get; set; }

            public StiOS2Table OS2 { get; set; }

            internal Dictionary<uint, ushort> Cmap { get; set; }

            /// <summary>
            /// Returns the map from Unicode code points to glyph ids; never null.
            /// </summary>
            public Dictionary<uint, ushort> GetCmapDictionary()
            {
                return Cmap ?? (Cmap = new Dictionary<uint, ushort>());
            }

            public override string ToString()
            {
                return $"{FamilyName} {SubfamilyName}";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the font file. For a collection the face with the family name and the bold and italic
        /// flags of the style is taken, else the face with the family name, else the first face.
        /// Returns null when the data is no font file.
        /// </summary>
        public static TtfInfo ScanFontFile(byte[] data, string fontName, FontStyle style)
        {
            if (data == null || data.Length < 12)
                return null;

            try
            {
                var offsets = new List<int>();

                if (ReadTag(data, 0) == "ttcf")
                {
                    var count = (int)ReadUInt32(data, 8);
                    for (var index = 0; index < count; index++)
                        offsets.Add((int)ReadUInt32(data, 12 + index * 4));
                }
                else
                {
                    offsets.Add(0);
                }

                TtfInfo first = null;
                TtfInfo sameName = null;

                foreach (var offset in offsets)
                {
                    var info = ReadFace(data, offset);
                    if (info == null)
                        continue;

                    if (first == null)
                        first = info;

                    if (offsets.Count == 1)
                        return info;

                    if (fontName != null && string.Equals(info.FamilyName, fontName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (sameName == null)
                            sameName = info;

                        var fsSelection = info.OS2?.FsSelection ?? 0;
                        var bold = (fsSelection & 0x20) != 0;
                        var italic = (fsSelection & 0x01) != 0;

                        if (bold == ((style & FontStyle.Bold) != 0) && italic == ((style & FontStyle.Italic) != 0))
                            return info;
                    }
                }

                return sameName ?? first;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static TtfInfo ReadFace(byte[] data, int offset)
        {
            var numTables = ReadUInt16(data, offset + 4);
            var tables = new Dictionary<string, int>();

            for (var index = 0; index < numTables; index++)
            {
                var record = offset + 12 + index * 16;
                var tag = ReadTag(data, record);
                tables[tag] = (int)ReadUInt32(data, record + 8);
            }

            if (!tables.ContainsKey("cmap"))
                return null;

            var info = new TtfInfo
            {
                Cmap = ReadCmap(data, tables["cmap"])
            };

            if (tables.TryGetValue("name", out var nameOffset))
                ReadNames(data, nameOffset, info);

            if (tables.TryGetValue("OS/2", out var os2Offset))
            {
                info.OS2 = new StiOS2Table
                {
                    Version = ReadUInt16(data, os2Offset),
                    WeightClass = ReadUInt16(data, os2Offset + 4),
                    FsSelection = ReadUInt16(data, os2Offset + 62)
                };
            }

            return info;
        }

        private static Dictionary<uint, ushort> ReadCmap(byte[] data, int cmapOffset)
        {
            var numSubtables = ReadUInt16(data, cmapOffset + 2);

            var bestOffset = -1;
            var bestRank = -1;

            for (var index = 0; index < numSubtables; index++)
            {
                var record = cmapOffset + 4 + index * 8;
                var platformId = ReadUInt16(data, record);
                var encodingId = ReadUInt16(data, record + 2);
                var subtableOffset = cmapOffset + (int)ReadUInt32(data, record + 4);
                var format = ReadUInt16(data, subtableOffset);

                // Full Unicode tables (format 12) are preferred to the BMP ones (format 4); the
                // symbol encoding comes last.
                var rank = -1;
                if (format == 12 && (platformId == 0 || (platformId == 3 && encodingId == 10)))
                    rank = 3;
                else if (format == 4 && (platformId == 0 || (platformId == 3 && encodingId == 1)))
                    rank = 2;
                else if (format == 4 && platformId == 3 && encodingId == 0)
                    rank = 1;

                if (rank > bestRank)
                {
                    bestRank = rank;
                    bestOffset = subtableOffset;
                }
            }

            var cmap = new Dictionary<uint, ushort>();
            if (bestOffset < 0)
                return cmap;

            if (ReadUInt16(data, bestOffset) == 12)
                ReadCmapFormat12(data, bestOffset, cmap);
            else
                ReadCmapFormat4(data, bestOffset, cmap, bestRank == 1);

            return cmap;
        }

        private static void ReadCmapFormat4(byte[] data, int offset, Dictionary<uint, ushort> cmap, bool isSymbol)
        {
            var segCount = ReadUInt16(data, offset + 6) / 2;
            var endCodes = offset + 14;
            var startCodes = endCodes + segCount * 2 + 2;
            var idDeltas = startCodes + segCount * 2;
            var idRangeOffsets = idDeltas + segCount * 2;

            for (var seg = 0; seg < segCount; seg++)
            {
                var endCode = ReadUInt16(data, endCodes + seg * 2);
                var startCode = ReadUInt16(data, startCodes + seg * 2);
                var idDelta = ReadUInt16(data, idDeltas + seg * 2);
                var rangeOffsetPos = idRangeOffsets + seg * 2;
                var idRangeOffset = ReadUInt16(data, rangeOffsetPos);

                for (uint code = startCode; code <= endCode && code != 0xFFFF; code++)
                {
                    ushort glyphId;
                    if (idRangeOffset == 0)
                    {
                        glyphId = (ushort)((code + idDelta) & 0xFFFF);
                    }
                    else
                    {
                        var glyphPos = rangeOffsetPos + idRangeOffset + (int)(code - startCode) * 2;
                        if (glyphPos + 1 >= data.Length)
                            continue;

                        glyphId = ReadUInt16(data, glyphPos);
                        if (glyphId != 0)
                            glyphId = (ushort)((glyphId + idDelta) & 0xFFFF);
                    }

                    if (glyphId == 0)
                        continue;

                    cmap[code] = glyphId;

                    // Symbol fonts map their characters to U+F0xx; the low byte is added as well.
                    if (isSymbol && code >= 0xF000 && code <= 0xF0FF && !cmap.ContainsKey(code - 0xF000))
                        cmap[code - 0xF000] = glyphId;
                }
            }
        }

        private static void ReadCmapFormat12(byte[] data, int offset, Dictionary<uint, ushort> cmap)
        {
            var numGroups = ReadUInt32(data, offset + 12);

            for (var group = 0; group < numGroups; group++)
            {
                var record = offset + 16 + group * 12;
                var startCode = ReadUInt32(data, record);
                var endCode = ReadUInt32(data, record + 4);
                var startGlyph = ReadUInt32(data, record + 8);

                for (var code = startCode; code <= endCode && code <= 0x10FFFF; code++)
                {
                    var glyphId = startGlyph + (code - startCode);
                    if (glyphId != 0 && glyphId <= 0xFFFF)
                        cmap[code] = (ushort)glyphId;
                }
            }
        }

        private static void ReadNames(byte[] data, int nameOffset, TtfInfo info)
        {
            var count = ReadUInt16(data, nameOffset + 2);
            var stringOffset = nameOffset + ReadUInt16(data, nameOffset + 4);

            string family = null, subfamily = null, typoFamily = null, typoSubfamily = null;

            for (var index = 0; index < count; index++)
            {
                var record = nameOffset + 6 + index * 12;
                var platformId = ReadUInt16(data, record);
                var languageId = ReadUInt16(data, record + 4);
                var nameId = ReadUInt16(data, record + 6);
                var length = ReadUInt16(data, record + 8);
                var offset = stringOffset + ReadUInt16(data, record + 10);

                if (nameId != 1 && nameId != 2 && nameId != 16 && nameId != 17)
                    continue;

                string value;
                if (platformId == 3 || platformId == 0)
                {
                    // English names are preferred; other languages are taken only if nothing else is found.
                    if (platformId == 3 && languageId != 0x0409 && GetName(nameId, family, subfamily, typoFamily, typoSubfamily) != null)
                        continue;

                    value = Encoding.BigEndianUnicode.GetString(data, offset, length);
                }
                else if (platformId == 1)
                {
                    if (GetName(nameId, family, subfamily, typoFamily, typoSubfamily) != null)
                        continue;

                    value = Encoding.ASCII.GetString(data, offset, length);
                }
                else
                {
                    continue;
                }

                switch (nameId)
                {
                    case 1: family = value; break;
                    case 2: subfamily = value; break;
                    case 16: typoFamily = value; break;
                    case 17: typoSubfamily = value; break;
                }
            }

            info.FamilyName = typoFamily ?? family;
            info.SubfamilyName = typoSubfamily ?? subfamily;
        }

        private static string GetName(int nameId, string family, string subfamily, string typoFamily, string typoSubfamily)
        {
            switch (nameId)
            {
                case 1: return family;
                case 2: return subfamily;
                case 16: return typoFamily;
                default: return typoSubfamily;
            }
        }

        private static string ReadTag(byte[] data, int offset)
        {
            return Encoding.ASCII.GetString(data, offset, 4);
        }

        private static ushort ReadUInt16(byte[] data, int offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }

        private static uint ReadUInt32(byte[] data, int offset)
        {
            return (uint)((data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3]);
        }
        #endregion
    }
}
