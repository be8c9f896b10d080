using System;
using System.Text;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// The packer of saved data: GZip while AllowPacking is on. Unpacking recognises GZip data by
    /// its header and passes data that was saved unpacked through unchanged.
    /// </summary>
    public static class CydeRoer
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value which, when false, makes Pack return the data unpacked.
        /// </summary>
        public static bool AllowPacking { get; set; } = true;
        #endregion

        #region Methods
        public static bool IsPacked(byte[] bytes)
        {
            return bytes != null && bytes.Length > 2 && bytes[0] == 0x1F && bytes[1] == 0x8B;
        }

        public static byte[] Pack(byte[] bytes)
        {
            if (!AllowPacking) return bytes;

            return StiGZipHelper.Pack(bytes);
        }

        public static byte[] Unpack(byte[] bytes)
        {
            return IsPacked(bytes) ? StiGZipHelper.Unpack(bytes) : bytes;
        }

        /// <summary>
        /// Returns the UTF-8 bytes of the text, packed when allowPacking is true.
        /// </summary>
        public static byte[] PackToBytes(string str, bool allowPacking)
        {
            if (str == null) return null;

            var bytes = Encoding.UTF8.GetBytes(str);
            return allowPacking ? Pack(bytes) : bytes;
        }

        public static string UnpackToString(byte[] bytes)
        {
            if (bytes == null) return null;

            return Encoding.UTF8.GetString(Unpack(bytes));
        }

        /// <summary>
        /// Packs the bytes and returns them as Base64 text.
        /// </summary>
        public static string PackToString(byte[] bytes)
        {
            if (bytes == null) return null;

            return Convert.ToBase64String(Pack(bytes));
        }

        /// <summary>
        /// Reverses PackToString: reads the Base64 text and unpacks it.
        /// </summary>
        public static byte[] UnpackFromString(string str)
        {
            if (str == null) return null;

            return Unpack(Convert.FromBase64String(str));
        }
        #endregion
    }
}
