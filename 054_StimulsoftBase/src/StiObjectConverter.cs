using System;
using System.Globalization;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Converts values of any kind to numbers.
    /// </summary>
    public static class StiObjectConverter
    {
        #region Methods
        /// <summary>
        /// Returns the value as a double: null, DBNull and text that is no number give 0. Text is
        /// read with the invariant culture, or with the current one when that fails; other values
        /// go through Convert.ToDouble.
        /// </summary>
        public static double ConvertToDouble(object value)
        {
            if (value == null || value == DBNull.Value) return 0d;

            var text = value as string;
            if (text != null)
            {
                double result;
                text = text.Trim();
                if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out result)) return result;
                if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result)) return result;
                return 0d;
            }

            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
