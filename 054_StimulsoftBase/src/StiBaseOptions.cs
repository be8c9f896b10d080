using System.Text;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Options of the base layer that the program may change.
    /// </summary>
    public static class StiBaseOptions
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value which shows whether the program may use the file system and other
        /// resources that need full trust.
        /// </summary>
        public static bool FullTrust { get; set; } = true;

        /// <summary>
        /// Gets or sets the encoding of text that web clients send and receive.
        /// </summary>
        public static Encoding WebClientEncoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// Gets or sets a value which, when true, makes JSON strings in ISO date form read as dates.
        /// </summary>
        public static bool TryParseDateTime { get; set; } = true;
        #endregion
    }
}
