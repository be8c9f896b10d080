using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Stimulsoft.Report.Maps.Helpers
{
    /// <summary>
    /// The GSS codes (the British statistical codes of regions, "E12000007") by which the data of a British map may name
    /// its regions. Only the maps whose shapes carry a table of these codes take them; none of the maps that ship does
    /// (USA), so no map takes them.
    /// </summary>
    public static class StiGssMapHelper
    {
        #region Methods
        /// <summary>
        /// Returns whether the data of the map may name its regions by GSS codes.
        /// </summary>
        public static bool AllowGss(string mapIdent)
        {
            return Get(mapIdent).Count > 0;
        }

        /// <summary>
        /// Returns the keys of the map's regions by their GSS codes (lower case); empty for a map without them.
        /// </summary>
        public static Dictionary<string, string> Get(string mapIdent)
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns whether the value is written as a GSS code: a letter and eight digits.
        /// </summary>
        public static bool IsGssValue(string value)
        {
            return value != null && Regex.IsMatch(value, "^[A-Za-z][0-9]{8}$");
        }
        #endregion
    }
}
