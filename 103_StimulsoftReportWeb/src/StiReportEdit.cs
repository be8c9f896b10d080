using System.Globalization;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The web designer's editing of the report; of it, the web client calls only the reading of numbers sent by the browser.
    /// </summary>
    public partial class StiReportEdit
    {
        /// <summary>
        /// Reads a number written with ',' or '.' as its decimal separator; text that is no number gives 0.
        /// </summary>
        public static double StrToDouble(string value)
        {
            var decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            value = value.Replace(",", ".").Replace(".", decSep);
            double ret = 0;
            double.TryParse(value, out ret);
            return ret;
        }
    }
}
