using System.Globalization;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Culture helpers of the number boxes.
    /// </summary>
    internal static class StiCultureHelper
    {
        #region Methods
        /// <summary>
        /// Makes a typed number readable in the current culture: '.' and ',' both become the
        /// culture's decimal separator.
        /// </summary>
        public static string ReplaceDecimalSeparator(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return text.Replace(".", separator).Replace(",", separator);
        }
        #endregion
    }
}
