using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    /// <summary>
    /// Whether a place on a page overlaps a component of the page other than the one given.
    /// </summary>
    internal static class StiComponentIntersectionHelper
    {
        public static bool IsIntersect(RectangleD rect, StiPage page, StiComponent except)
        {
            return page != null && page.Components.Cast<StiComponent>()
                .Any(c => c != except && c.ClientRectangle.IntersectsWith(rect));
        }
    }
}
