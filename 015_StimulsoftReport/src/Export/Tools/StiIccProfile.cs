#region Using directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes the ICC profile (version 2) of the sRGB color space: its primaries and white point
    /// adapted to D50 and a gamma of 2.2, which PDF/A names as the output intent.
    /// </summary>
    internal static class StiIccProfile
    {
        #region Methods
        public static byte[] GetSrgb()
        {
            var tags = new List<KeyValuePair<string, byte[]>>
            {
                new KeyValuePair<string, byte[]>("desc", Description("sRGB IEC61966-2.1")),
                new KeyValuePair<string, byte[]>("cprt", Text("No copyright, use freely")),
                new KeyValuePair<string, byte[]>("wtpt", Xyz(0.9642, 1.0, 0.8249)),
                new KeyValuePair<string, byte[]>("rXYZ", Xyz(0.4361, 0.2225, 0.0139)),
                new KeyValuePair<string, byte[]>("gXYZ", Xyz(0.3851, 0.7169, 0.0971)),
                new KeyValuePair<string, byte[]>("bXYZ", Xyz(0.1431, 0.0606, 0.7141)),
                new KeyValuePair<string, byte[]>("rTRC", Curve(2.2)),
                new KeyValuePair<string, byte[]>("gTRC", Curve(2.2)),
                new KeyValuePair<string, byte[]>("bTRC", Curve(2.2))
            };

            var table = new MemoryStream();
            var data = new MemoryStream();
            var offset = 128 + 4 + tags.Count * 12;
            foreach (var tag in tags)
            {
                table.Write(Encoding.ASCII.GetBytes(tag.Key), 0, 4);
                Write(table, (uint)(offset + data.Length));
                Write(table, (uint)tag.Value.Length);
                data.Write(tag.Value, 0, tag.Value.Length);
                while (data.Length % 4 != 0) data.WriteByte(0);
            }

            var size = offset + data.Length;
            var header = new MemoryStream();
            Write(header, (uint)size);
            Write(header, 0);
            Write(header, 0x02100000);
            header.Write(Encoding.ASCII.GetBytes("mntrRGB XYZ "), 0, 12);
            var now = DateTime.UtcNow;
            foreach (var part in new[] { now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second })
            {
                header.WriteByte((byte)(part >> 8));
                header.WriteByte((byte)part);
            }
            header.Write(Encoding.ASCII.GetBytes("acsp"), 0, 4);
            header.Write(new byte[24], 0, 24);
            Write(header, 0);
            var illuminant = Xyz(0.9642, 1.0, 0.8249);
            header.Write(illuminant, 8, 12);
            header.Write(new byte[128 - header.Length], 0, 128 - (int)header.Length);

            Write(header, (uint)tags.Count);
            table.WriteTo(header);
            data.WriteTo(header);
            return header.ToArray();
        }

        private static byte[] Description(string text)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("desc"), 0, 4);
            Write(stream, 0);
            Write(stream, (uint)text.Length + 1);
            stream.Write(Encoding.ASCII.GetBytes(text + "\0"), 0, text.Length + 1);
            Write(stream, 0);
            Write(stream, 0);
            stream.Write(new byte[3 + 67], 0, 70);
            return stream.ToArray();
        }

        private static byte[] Text(string text)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("text"), 0, 4);
            Write(stream, 0);
            stream.Write(Encoding.ASCII.GetBytes(text + "\0"), 0, text.Length + 1);
            return stream.ToArray();
        }

        private static byte[] Xyz(double x, double y, double z)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("XYZ "), 0, 4);
            Write(stream, 0);
            foreach (var value in new[] { x, y, z })
                Write(stream, (uint)(int)Math.Round(value * 65536));
            return stream.ToArray();
        }

        private static byte[] Curve(double gamma)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("curv"), 0, 4);
            Write(stream, 0);
            Write(stream, 1);
            var value = (int)Math.Round(gamma * 256);
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
            return stream.ToArray();
        }

        private static void Write(Stream stream, uint value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
        #endregion
    }
}
