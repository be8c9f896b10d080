/*
 * Loads small scaled images from embedded resources, either from this assembly or from the report
 * designer assembly. It exposes action icons in dark and light variants, built from resource
 * paths.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Dashboard.Viewer.Images
{
    public static class StiDashboardDrawingImages
    {
        private const string RootPath = "Stimulsoft.Dashboard.Drawing.Images";

        internal static Image GetImage(string imagePath)
        {
            // The path is appended to this assembly's image namespace; for example,
            // "Actions.Dark.Sort" becomes "Stimulsoft.Dashboard.Drawing.Images.Actions.Dark.Sort".
            return StiScaledImagesHelper.GetImage(typeof(StiDashboardDrawingImages).Assembly, "Stimulsoft.Dashboard.Drawing.Images." + imagePath, StiImageSize.Small);
        }

        internal static Image GetDesignImage(string imagePath)
        {
            // Looks up the designer assembly by name and reads the image from its own image
            // namespace.
            return StiScaledImagesHelper.GetImage(StiAssemblyFinder.GetAssembly("Stimulsoft.Report.Design", true), "Stimulsoft.Report.Design.Images." + imagePath, StiImageSize.Small);
        }


        #region Images.Actions
        public static class Actions
        {
            /// <summary>
            /// isDark picks the Dark resource folder, otherwise the Light one.
            /// </summary>
            public static Image ColumnSelection(bool isDark)
            {
                return isDark ? GetImage("Actions.Dark.ColumnSelection") : GetImage("Actions.Light.ColumnSelection");
            }

            public static Image Sort(bool isDark)
            {
                return isDark ? GetImage("Actions.Dark.Sort") : GetImage("Actions.Light.Sort");
			}
		}
		#endregion
	}
}
