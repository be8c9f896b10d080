/*
 * Measures a dashboard title through a public static MeasureTitle method found by reflection in
 * the dashboard assembly. It returns null when the assembly, type or method is missing.
 */
using Stimulsoft.Base.Drawing;
using System.Reflection;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Design.Dashboard.Helper
{
    public class StiTitleMeasureHelper
    {
        public static Stimulsoft.Base.Drawing.SizeD? MeasureTitle(Stimulsoft.Report.Dashboard.IStiTitle title)
        {
            try
            {
                if (StiDashboardAssembly.Assembly == null)
                    return null;

                var type = StiDashboardAssembly.Assembly.GetType("Stimulsoft.Dashboard.Helpers.StiTitleMeasureHelper");
                if (type == null)
                    return null;

                var method = type.GetMethod("MeasureTitle", BindingFlags.Static | BindingFlags.Public, null, new[] { title.GetType() }, null);
                // The result is unboxed to SizeD, and a null title or any thrown exception ends in
                // the catch and yields null.
                if (method != null)
                    return (SizeD)method.Invoke(null, new object[] { title });

            }
            catch
            {
            }
            return null;
        }
    }
}
