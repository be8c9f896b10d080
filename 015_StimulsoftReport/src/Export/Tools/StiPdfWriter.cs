#region Using directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes the objects of a PDF file (ISO 32000): numbered objects and streams (compressed with
    /// Flate, encrypted when the document has security), the cross-reference table and the
    /// trailer.
    /// </summary>
    internal sealed class StiPdfWriter
    {
        #region Fields
        private readonly List<long> offsets = new List<long> { 0 };
        #endregion

        #region Properties
        /// <summary>
        /// Gets the bytes of the file written so far.
        /// </summary>
        public MemoryStream Output { get; } = new MemoryStream();

        /// <summary>
        /// Gets or sets whether streams are compressed.
        /// </summary>
        public bool Compressed { get; set; } = true;

        /// <summary>
        /// Gets or sets the security that encrypts the strings and streams; null for none.
        /// </summary>
        public StiPdfSecurity Security { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the header of the file of the version.
        /// </summary>
        public void WriteHeader(string version)
        {
            Write($"%PDF-{version}\n");
            Output.Write(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' }, 0, 6);
        }

        /// <summary>
        /// Gives the number of a new object, written later.
        /// </summary>
        public int NewObject()
        {
            offsets.Add(-1);
            return offsets.Count - 1;
        }

        /// <summary>
        /// Writes the object of the number with its body (a dictionary, an array…).
        /// </summary>
        public void WriteObject(int number, string body)
        {
            offsets[number] = Output.Length;
            Write($"{number} 0 obj\n{body}\nendobj\n");
        }

        /// <summary>
        /// Writes the stream object of the number: the entries of its dictionary and its data,
        /// compressed unless the data is compressed already (filter given) or compression is off.
        /// </summary>
        public void WriteStream(int number, string entries, byte[] data, string filter = null)
        {
            if (filter == null && Compressed)
            {
                data = Deflate(data);
                filter = "/FlateDecode";
            }
            if (Security != null)
                data = Security.Encrypt(data, number);

            offsets[number] = Output.Length;
            var dictionary = new StringBuilder($"{number} 0 obj\n<< ");
            if (!string.IsNullOrEmpty(entries)) dictionary.Append(entries).Append(' ');
            if (filter != null) dictionary.Append("/Filter ").Append(filter).Append(' ');
            dictionary.Append("/Length ").Append(data.Length).Append(" >>\nstream\n");
            Write(dictionary.ToString());
            Output.Write(data, 0, data.Length);
            Write("\nendstream\nendobj\n");
        }

        /// <summary>
        /// Returns the text as a string of the object (UTF-16 when it is not plain ASCII),
        /// encrypted when the document has security.
        /// </summary>
        public string String(string text, int number)
        {
            text = text ?? string.Empty;
            var ascii = true;
            foreach (var ch in text)
                if (ch > 126 || ch < 32) ascii = false;

            byte[] bytes;
            if (ascii)
            {
                bytes = Encoding.ASCII.GetBytes(text);
            }
            else
            {
                var unicode = Encoding.BigEndianUnicode.GetBytes(text);
                bytes = new byte[unicode.Length + 2];
                bytes[0] = 0xFE;
                bytes[1] = 0xFF;
                Array.Copy(unicode, 0, bytes, 2, unicode.Length);
            }
            if (Security != null)
                bytes = Security.Encrypt(bytes, number);

            return "<" + BitConverter.ToString(bytes).Replace("-", string.Empty) + ">";
        }

        /// <summary>
        /// Writes the cross-reference table and the trailer of the root, information and
        /// encryption objects and the ID of the file.
        /// </summary>
        public void WriteTrailer(int root, int info, int encrypt, byte[] id)
        {
            var xref = Output.Length;
            var sb = new StringBuilder();
            sb.Append($"xref\n0 {offsets.Count}\n");
            sb.Append("0000000000 65535 f \n");
            for (var index = 1; index < offsets.Count; index++)
                sb.Append(offsets[index] < 0 ? "0000000000 65535 f \n" : $"{offsets[index]:D10} 00000 n \n");

            var hexId = BitConverter.ToString(id).Replace("-", string.Empty);
            sb.Append($"trailer\n<< /Size {offsets.Count} /Root {root} 0 R /Info {info} 0 R ");
            if (encrypt > 0) sb.Append($"/Encrypt {encrypt} 0 R ");
            sb.Append($"/ID [<{hexId}> <{hexId}>] >>\nstartxref\n{xref}\n%%EOF\n");
            Write(sb.ToString());
        }

        public void Write(string text)
        {
            var bytes = Encoding.GetEncoding(1252).GetBytes(text);
            Output.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Returns the data compressed in the zlib format of the Flate filter.
        /// </summary>
        public static byte[] Deflate(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                output.WriteByte(0x78);
                output.WriteByte(0x9C);
                using (var deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
                    deflate.Write(data, 0, data.Length);

                uint a = 1, b = 0;
                foreach (var value in data)
                {
                    a = (a + value) % 65521;
                    b = (b + a) % 65521;
                }
                var adler = (b << 16) | a;
                output.WriteByte((byte)(adler >> 24));
                output.WriteByte((byte)(adler >> 16));
                output.WriteByte((byte)(adler >> 8));
                output.WriteByte((byte)adler);
                return output.ToArray();
            }
        }

        /// <summary>
        /// Returns the name with the characters that a name cannot hold written as #xx.
        /// </summary>
        public static string Name(string name)
        {
            var sb = new StringBuilder("/");
            foreach (var ch in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                if (ch < 33 || ch > 126 || "#()<>[]{}/%".IndexOf((char)ch) >= 0)
                    sb.Append('#').Append(ch.ToString("X2"));
                else
                    sb.Append((char)ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the number as PDF writes it: invariant, at most three decimals.
        /// </summary>
        public static string F(double value)
        {
            return Math.Round(value, 3).ToString("0.###", CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
