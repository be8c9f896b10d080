#region Using directives
using System.Collections.Generic;
using System.IO;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes images as the pages of one TIFF file (baseline TIFF, little-endian, a strip a page):
    /// RGB, 8-bit gray or 1-bit black and white, uncompressed, LZW or PackBits compressed.
    /// </summary>
    internal static class StiTiffEncoder
    {
        #region Consts
        public const int CompressionNone = 1;
        public const int CompressionLzw = 5;
        public const int CompressionPackBits = 32773;
        #endregion

        #region Methods
        /// <summary>
        /// Writes the pages, each given by its width, height and samples: 3 bytes (R, G, B) a pixel
        /// with samplesPerPixel 3, a byte of gray a pixel with 1 and bitsPerSample 8, or rows of bits
        /// (1 white, starting each row at a new byte) with bitsPerSample 1.
        /// </summary>
        public static void Write(Stream output, List<Page> pages, int compression, int dpi)
        {
            // The directories are linked back, so the file is made in memory.
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);

            writer.Write((byte)'I');
            writer.Write((byte)'I');
            writer.Write((short)42);
            var nextOffsetPosition = stream.Position;
            writer.Write(0);

            for (var index = 0; index < pages.Count; index++)
            {
                var page = pages[index];
                var data = Compress(page, compression);

                // The strip, the values that do not fit into the entries, then the directory.
                var stripOffset = stream.Position;
                writer.Write(data);
                if (stream.Position % 2 == 1) writer.Write((byte)0);

                var bitsOffset = stream.Position;
                for (var sample = 0; sample < page.SamplesPerPixel; sample++)
                    writer.Write((short)page.BitsPerSample);

                var resolutionOffset = stream.Position;
                writer.Write(dpi);
                writer.Write(1);

                // The directory is linked from the header or from the directory before it.
                var directoryOffset = stream.Position;
                writer.Flush();
                stream.Position = nextOffsetPosition;
                writer.Write((int)directoryOffset);
                writer.Flush();
                stream.Position = directoryOffset;

                var entries = new List<int[]>
                {
                    new[] { 254, 4, 1, pages.Count > 1 ? 2 : 0 },
                    new[] { 256, 4, 1, page.Width },
                    new[] { 257, 4, 1, page.Height },
                    page.SamplesPerPixel > 1 ? new[] { 258, 3, page.SamplesPerPixel, (int)bitsOffset } : new[] { 258, 3, 1, page.BitsPerSample },
                    new[] { 259, 3, 1, compression },
                    new[] { 262, 3, 1, page.SamplesPerPixel > 1 ? 2 : 1 },
                    new[] { 273, 4, 1, (int)stripOffset },
                    new[] { 277, 3, 1, page.SamplesPerPixel },
                    new[] { 278, 4, 1, page.Height },
                    new[] { 279, 4, 1, data.Length },
                    new[] { 282, 5, 1, (int)resolutionOffset },
                    new[] { 283, 5, 1, (int)resolutionOffset },
                    new[] { 296, 3, 1, 2 },
                    new[] { 297, 3, 2, index | (pages.Count << 16) }
                };

                writer.Write((short)entries.Count);
                foreach (var entry in entries)
                {
                    writer.Write((short)entry[0]);
                    writer.Write((short)entry[1]);
                    writer.Write(entry[2]);
                    // A short that fits stands in the first two bytes of the value.
                    if (entry[1] == 3 && entry[2] == 1)
                    {
                        writer.Write((short)entry[3]);
                        writer.Write((short)0);
                    }
                    else
                    {
                        writer.Write(entry[3]);
                    }
                }
                nextOffsetPosition = stream.Position;
                writer.Write(0);
            }
            writer.Flush();
            stream.WriteTo(output);
        }

        private static byte[] Compress(Page page, int compression)
        {
            switch (compression)
            {
                case CompressionLzw: return CompressLzw(page.Data);
                case CompressionPackBits: return CompressPackBits(page.Data, page.RowLength);
                default: return page.Data;
            }
        }

        /// <summary>
        /// Compresses the bytes with the LZW of TIFF: codes of 9 to 12 bits, most significant bit
        /// first, a clear code at the start and whenever the table is full; the code width grows
        /// when the next free code reaches 512, 1024 and 2048.
        /// </summary>
        private static byte[] CompressLzw(byte[] data)
        {
            const int clearCode = 256;
            const int endCode = 257;
            const int firstCode = 258;
            const int lastCode = 4094;

            var output = new MemoryStream();
            var buffer = 0L;
            var bufferBits = 0;
            var codeWidth = 9;
            var nextCode = firstCode;
            var table = new Dictionary<int, int>();

            void WriteCode(int code)
            {
                buffer = (buffer << codeWidth) | (uint)code;
                bufferBits += codeWidth;
                while (bufferBits >= 8)
                {
                    output.WriteByte((byte)(buffer >> (bufferBits - 8)));
                    bufferBits -= 8;
                    buffer &= (1L << bufferBits) - 1;
                }
            }

            void NextCode()
            {
                nextCode++;
                if (nextCode == lastCode)
                {
                    WriteCode(clearCode);
                    table.Clear();
                    nextCode = firstCode;
                    codeWidth = 9;
                }
                else if (nextCode == 512 || nextCode == 1024 || nextCode == 2048)
                {
                    codeWidth++;
                }
            }

            WriteCode(clearCode);
            var prefix = -1;
            foreach (var b in data)
            {
                if (prefix < 0)
                {
                    prefix = b;
                    continue;
                }

                var key = (prefix << 8) | b;
                if (table.TryGetValue(key, out var code))
                {
                    prefix = code;
                    continue;
                }

                WriteCode(prefix);
                table[key] = nextCode;
                NextCode();
                prefix = b;
            }
            if (prefix >= 0)
            {
                WriteCode(prefix);
                NextCode();
            }
            WriteCode(endCode);
            if (bufferBits > 0)
                output.WriteByte((byte)(buffer << (8 - bufferBits)));

            return output.ToArray();
        }

        /// <summary>
        /// Compresses each row with PackBits: runs of a repeated byte and runs of literal bytes, up
        /// to 128 bytes each.
        /// </summary>
        private static byte[] CompressPackBits(byte[] data, int rowLength)
        {
            var output = new MemoryStream();
            for (var rowStart = 0; rowStart < data.Length; rowStart += rowLength)
            {
                var end = rowStart + rowLength;
                var pos = rowStart;
                while (pos < end)
                {
                    var run = 1;
                    while (pos + run < end && run < 128 && data[pos + run] == data[pos]) run++;
                    if (run > 1)
                    {
                        output.WriteByte((byte)(1 - run));
                        output.WriteByte(data[pos]);
                        pos += run;
                        continue;
                    }

                    var literal = 1;
                    while (pos + literal < end && literal < 128 &&
                        !(pos + literal + 1 < end && data[pos + literal] == data[pos + literal + 1])) literal++;
                    output.WriteByte((byte)(literal - 1));
                    output.Write(data, pos, literal);
                    pos += literal;
                }
            }
            return output.ToArray();
        }
        #endregion

        #region class Page
        /// <summary>
        /// The samples of a page of the file.
        /// </summary>
        public sealed class Page
        {
            public int Width;
            public int Height;
            public int SamplesPerPixel;
            public int BitsPerSample;
            public byte[] Data;

            /// <summary>
            /// Gets the bytes of a row.
            /// </summary>
            public int RowLength => BitsPerSample == 1 ? (Width + 7) / 8 : Width * SamplesPerPixel;
        }
        #endregion
    }
}
