namespace Stimulsoft.Base.Json2
{
    /// <summary>
    /// Byte-level checks for reading numbers from UTF-8 text.
    /// </summary>
    internal static class NumberConverter
    {
        /// <summary>
        /// True for the ASCII digits '0' to '9'.
        /// </summary>
        public static bool IsNumber(byte value)
        {
            return value >= (byte)'0' && value <= (byte)'9';
        }
    }
}
