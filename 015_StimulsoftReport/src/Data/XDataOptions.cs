/*
 * Global switch read by XMeasureField when counting values.
 */
namespace Stimulsoft.Report.Data
{
    public class XDataOptions
    {
        /// <summary>
        /// When false, null and DBNull.Value items are left out of Count and Avg counts.
        /// </summary>
        public static bool AllowNulls;
    }
}
