using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// The ICC profile stream (three components) of the sRGB colour space, which the output
    /// intent and the ICC-based colour spaces of the images refer to: an ICC version 2 display
    /// profile with the sRGB primaries and white point adapted to D50 and a gamma of 2.2.
    /// </summary>
    internal class StiPdfN3Stream : StiPdfDocumentObject
    {
        #region Methods
        internal List<byte> Save()
        {
            var data = new List<byte>();
            var profile = GetSrgbProfile();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);
            StiPdfUtils.AddTextLine("/N 3", data);
            if (Document.IsCompressed)
            {
                var ms = StiPdfUtils.MakePdfDeflateStream(profile.ToList());
                StiPdfUtils.StoreMemoryStream2(data, ms.ToArray(), "/Length {0} /Filter [/FlateDecode]");
            }
            else
            {
                StiPdfUtils.StoreMemoryStream2(data, profile, "/Length {0}");
            }
            StiPdfUtils.AddTextLine("", data);
            StiPdfUtils.AddTextLine("endstream", data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }

        private static byte[] GetSrgbProfile()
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

            // The tag table follows the 128-byte header; the tags' data follows the table, each
            // piece starting at a multiple of four.
            var table = new MemoryStream();
            var tagData = new MemoryStream();
            var offset = 128 + 4 + tags.Count * 12;
            foreach (var tag in tags)
            {
                table.Write(Encoding.ASCII.GetBytes(tag.Key), 0, 4);
                Write(table, (uint)(offset + tagData.Length));
                Write(table, (uint)tag.Value.Length);
                tagData.Write(tag.Value, 0, tag.Value.Length);
                while (tagData.Length % 4 != 0)
                    tagData.WriteByte(0);
            }

            var size = offset + (int)tagData.Length;
            var profile = new MemoryStream();
            Write(profile, (uint)size);
            profile.Write(new byte[4], 0, 4);                                   // preferred CMM
            Write(profile, 0x02100000);                                         // version 2.1
            profile.Write(Encoding.ASCII.GetBytes("mntrRGB XYZ "), 0, 12);      // class, colour space, PCS
            profile.Write(new byte[12], 0, 12);                                 // date
            profile.Write(Encoding.ASCII.GetBytes("acsp"), 0, 4);
            profile.Write(new byte[24], 0, 24);                                 // platform, flags, device, attributes
            Write(profile, 0);                                                  // rendering intent
            profile.Write(Xyz(0.9642, 1.0, 0.8249), 8, 12);                     // illuminant (D50)
            profile.Write(new byte[4], 0, 4);                                   // creator
            profile.Write(new byte[44], 0, 44);                                 // profile id and reserved
            Write(profile, (uint)tags.Count);
            table.WriteTo(profile);
            tagData.WriteTo(profile);

            return profile.ToArray();
        }

        private static byte[] Description(string text)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("desc"), 0, 4);
            Write(stream, 0);
            Write(stream, (uint)text.Length + 1);
            stream.Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
            stream.WriteByte(0);
            // No Unicode and no Macintosh description.
            stream.Write(new byte[4 + 4 + 2 + 1 + 67], 0, 78);
            return stream.ToArray();
        }

        private static byte[] Text(string text)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("text"), 0, 4);
            Write(stream, 0);
            stream.Write(Encoding.ASCII.GetBytes(text), 0, text.Length);
            stream.WriteByte(0);
            return stream.ToArray();
        }

        private static byte[] Xyz(double x, double y, double z)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("XYZ "), 0, 4);
            Write(stream, 0);
            Write(stream, (uint)(int)Math.Round(x * 65536));
            Write(stream, (uint)(int)Math.Round(y * 65536));
            Write(stream, (uint)(int)Math.Round(z * 65536));
            return stream.ToArray();
        }

        private static byte[] Curve(double gamma)
        {
            var stream = new MemoryStream();
            stream.Write(Encoding.ASCII.GetBytes("curv"), 0, 4);
            Write(stream, 0);
            Write(stream, 1);
            var value = (ushort)Math.Round(gamma * 256);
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

        internal StiPdfN3Stream(StiPdfDocument document) : base(document)
        {
        }
    }
}
