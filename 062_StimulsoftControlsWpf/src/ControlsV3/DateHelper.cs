using System.Globalization;
using System.Linq;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Names of the months in the current culture, January first.
    /// </summary>
    public static class DateHelper
    {
        #region Properties
        public static string[] Months => CultureInfo.CurrentCulture.DateTimeFormat.MonthNames.Take(12).ToArray();
        #endregion
    }
}
