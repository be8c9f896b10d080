using System;
using System.Collections;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Dashboard.Export.Settings;

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Represents an export tool.
    /// </summary>
    public abstract class StiExportTool
    {
        #region Fields
        /// <summary>
        /// Caches one export tool per element type, so a tool is created by reflection only once
        /// and then shared by every later request for that type.
        /// </summary>
        private static Hashtable typeToTool = new Hashtable();
        private static object lockObject = new object();
        #endregion

        #region Methods
        /// <summary>
        /// Renders the content of the specified element into the specified panel within the given rectangle, using the provided export settings.
        /// </summary>
        /// <param name="element">The dashboard element to be rendered. Must implement IStiElement.</param>
        /// <param name="destination">The panel where the rendered content will be placed.</param>
        /// <param name="rect">The rectangle defining the area in which the element should be rendered.</param>
        /// <param name="settings">The export settings that control how the element is rendered.</param>
        public abstract void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings);

        /// <summary>
        /// Returns an export tool for an item with the specified type.
        /// </summary>
        /// <param name="type">Element type.</param>
        public static StiExportTool GetTool(Type type)
        {
            // The whole lookup runs under one lock, so two threads asking for the same type cannot
            // both create a tool and overwrite each other's cache entry.
            lock (lockObject)
            {
                var tool = typeToTool[type] as StiExportTool;
                if (tool != null) return tool;

                var toolAttribute = type.GetCustomAttributes(typeof(StiExportToolAttribute), true).FirstOrDefault() as StiExportToolAttribute;

                var toolName = toolAttribute?.ExportToolTypeName;
                // A type without the export tool attribute gets null and nothing is cached, so the
                // attribute lookup repeats on each call for such a type.
                if (toolName == null) return null;

                tool = StiActivator.CreateObject(toolName) as StiExportTool;
                // The result of the cast is stored even when it is null, but a null entry fails
                // the check above, so creation is attempted again next time.
                typeToTool[type] = tool;

                return tool;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the specified dashboard export settings allow adjustment of element opacity.
        /// </summary>
        /// <param name="settings">The dashboard export settings to evaluate for opacity support.</param>
        /// <returns>true if the specified settings support opacity; otherwise, false.</returns>
        public static bool IsAllowOpacity(StiDashboardExportSettings settings)
        {
            // Only image, HTML, PDF and Excel settings keep element opacity; any other settings
            // type, or null, returns false.
            return
                settings is StiImageDashboardExportSettings ||
                settings is StiHtmlDashboardExportSettings ||
                settings is StiPdfDashboardExportSettings ||
                settings is StiExcelDashboardExportSettings;
        }

        /// <summary>
        /// Fits the viewport into the page while keeping the aspect ratio by taking the smaller
        /// ratio. For example, an 800x600 page with a 1600x900 viewport gives min(0.5, 0.667) =
        /// 0.5. A zero or negative viewport side gives 1.
        /// </summary>
        public static double GetScaleFactor(StiPanel destination, StiDashboardExportSettings settings)
        {
            return
                settings.ViewportWidth > 0 && settings.ViewportHeight > 0
                ? Math.Min(destination.Page.Width / settings.ViewportWidth, destination.Page.Height / settings.ViewportHeight)
                : 1;
        }
        #endregion

    }
}
