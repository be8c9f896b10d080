/*
 * Forwards a dashboard relayout, with the previous width and height, to a public static Place
 * method found by reflection in the dashboard assembly. It does nothing when the assembly, type or
 * method is missing.
 */
using Stimulsoft.Base.Drawing;
using System.Reflection;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Design.Dashboard.Helper
{
    public class StiDashboardSizeHelper
    {
        public static void Place(Stimulsoft.Report.Dashboard.IStiDashboard dashboard, double prevWidth, double prevHeight)
        {
            try
            {
                if (StiDashboardAssembly.Assembly == null)
                    return;

                var type = StiDashboardAssembly.Assembly.GetType("Stimulsoft.Dashboard.Helpers.StiDashboardSizeHelper");
                if (type == null)
                    return;

                // The overload is matched on the arguments' runtime types, and any exception,
                // including one from a null dashboard, is swallowed.
                var method = type.GetMethod("Place", BindingFlags.Static | BindingFlags.Public, null, new[] { dashboard.GetType(), prevWidth.GetType(), prevHeight.GetType() }, null);
                if (method != null)
                {
                    method.Invoke(null, new object[] { dashboard, prevWidth, prevHeight });
                }
            }
            catch
            {
            }
        }
    }
}
