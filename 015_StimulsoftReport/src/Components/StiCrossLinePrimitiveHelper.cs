using System.Collections.Generic;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Keeps the cross-line primitives of a page whole after components were removed (the designers' Delete): a cross line
    /// whose start or end point is gone is removed, and so is a point primitive whose cross line is gone.
    /// </summary>
    public static class StiCrossLinePrimitiveHelper
    {
        /// <summary>
        /// Removes the incorrect cross lines of the collection (a page's components) and the orphan points in it and in its
        /// containers.
        /// </summary>
        public static void RemoveIncorrectLinesFromContainer(StiComponentsCollection comps)
        {
            if (comps == null) return;

            var lines = new List<StiCrossLinePrimitive>();
            foreach (StiComponent comp in comps)
            {
                var line = comp as StiCrossLinePrimitive;
                if (line != null && (line.GetStartPoint() == null || line.GetEndPoint() == null))
                    lines.Add(line);
            }

            foreach (var line in lines)
                comps.Remove(line);

            RemoveOrphanPoints(comps);
        }

        private static void RemoveOrphanPoints(StiComponentsCollection comps)
        {
            var points = new List<StiPointPrimitive>();
            foreach (StiComponent comp in comps)
            {
                var point = comp as StiPointPrimitive;
                if (point != null && point.GetCrossLinePrimitive() == null)
                    points.Add(point);

                var cont = comp as StiContainer;
                if (cont != null)
                    RemoveOrphanPoints(cont.Components);
            }

            foreach (var point in points)
                comps.Remove(point);
        }
    }
}
