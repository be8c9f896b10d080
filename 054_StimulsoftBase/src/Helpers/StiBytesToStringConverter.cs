using System.Text;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Turns text into its UTF-8 bytes and back.
    /// </summary>
    public static class StiBytesToStringConverter
    {
        #region Methods
        public static byte[] ConvertStringToBytes(string str)
        {
            return str == null ? null : Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// Returns the text of UTF-8 bytes; a byte-order mark at the start is skipped.
        /// </summary>
        public static string ConvertBytesToString(byte[] bytes)
        {
            if (bytes == null) return null;

            var start = bytes.Length >= 3 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(bytes, start, bytes.Length - start);
        }
        #endregion
    }
}
