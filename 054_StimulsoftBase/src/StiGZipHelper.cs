using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Packs data with GZip. Text is packed from its UTF-8 bytes and the packed bytes are passed
    /// on as Base64 text.
    /// </summary>
    public static class StiGZipHelper
    {
        #region Methods
        public static byte[] Pack(byte[] bytes)
        {
            if (bytes == null) return null;

            using (var output = new MemoryStream())
            {
                using (var zip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    zip.Write(bytes, 0, bytes.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] Unpack(byte[] bytes)
        {
            if (bytes == null) return null;

            using (var input = new MemoryStream(bytes))
            using (var zip = new GZipStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// Packs the UTF-8 bytes of the text and returns them as Base64 text.
        /// </summary>
        public static string Pack(string str)
        {
            if (str == null) return null;

            return Convert.ToBase64String(Pack(ConvertStringToByteArray(str)));
        }

        /// <summary>
        /// Reverses Pack(string): reads the Base64 text, unpacks it and returns the UTF-8 text.
        /// </summary>
        public static string Unpack(string str)
        {
            if (str == null) return null;

            return ConvertByteArrayToString(Unpack(Convert.FromBase64String(str)));
        }

        public static byte[] ConvertStringToByteArray(this string str)
        {
            return str == null ? null : Encoding.UTF8.GetBytes(str);
        }

        public static string ConvertByteArrayToString(this byte[] bytes)
        {
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }
        #endregion
    }
}
