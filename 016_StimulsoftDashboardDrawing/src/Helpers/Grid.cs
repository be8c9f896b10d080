using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    /// <summary>
    /// The designer's grid of the page of a component: its step and whether components snap to it.
    /// </summary>
    internal static class Grid
    {
        public static double SizeInPoints(StiComponent component)
        {
            return component.Page?.GridSize ?? 0;
        }

        public static bool IsAlign(StiComponent component)
        {
            return component.Report?.Info?.AlignToGrid ?? false;
        }
    }
}
