#region Using directives
using System.IO;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes a 24-bit PCX image (version 5): each row as three planes (red, green, blue) of a
    /// byte a pixel, run-length encoded.
    /// </summary>
    internal static class StiPcxEncoder
    {
        #region Methods
        /// <summary>
        /// Writes the image of the width and height whose pixels stand in rgb, 3 bytes (R, G, B) a
        /// pixel, row after row.
        /// </summary>
        public static void Write(Stream stream, int width, int height, byte[] rgb, int dpi)
        {
            var bytesPerLine = width + (width % 2);
            var writer = new BinaryWriter(stream);

            writer.Write((byte)0x0A);
            writer.Write((byte)5);
            writer.Write((byte)1);
            writer.Write((byte)8);
            writer.Write((short)0);
            writer.Write((short)0);
            writer.Write((short)(width - 1));
            writer.Write((short)(height - 1));
            writer.Write((short)dpi);
            writer.Write((short)dpi);
            writer.Write(new byte[48]);
            writer.Write((byte)0);
            writer.Write((byte)3);
            writer.Write((short)bytesPerLine);
            writer.Write((short)1);
            writer.Write((short)0);
            writer.Write((short)0);
            writer.Write(new byte[54]);

            var line = new byte[bytesPerLine];
            for (var y = 0; y < height; y++)
            {
                for (var plane = 0; plane < 3; plane++)
                {
                    for (var x = 0; x < width; x++)
                        line[x] = rgb[(y * width + x) * 3 + plane];

                    // A run of up to 63 equal bytes is a count byte (0xC0 and the count) and the
                    // byte; a single byte below 0xC0 stands for itself.
                    var pos = 0;
                    while (pos < bytesPerLine)
                    {
                        var run = 1;
                        while (pos + run < bytesPerLine && run < 63 && line[pos + run] == line[pos]) run++;
                        if (run > 1 || line[pos] >= 0xC0)
                            writer.Write((byte)(0xC0 | run));
                        writer.Write(line[pos]);
                        pos += run;
                    }
                }
            }
            writer.Flush();
        }
        #endregion
    }
}
