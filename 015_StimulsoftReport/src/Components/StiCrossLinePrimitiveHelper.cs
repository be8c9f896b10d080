using System.Collections.Generic;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Keeps the cross-line primitives (vertical lines, rectangles) of a container whole after components were
    /// deleted: a primitive that lost its start or end point goes, and so does a point whose primitive is gone.
    /// </summary>
    public static class StiCrossLinePrimitiveHelper
    {
        /// <summary>
        /// Removes, from the components and the components inside them, the cross-line primitives without their
        /// start and end points and the point primitives without their cross-line primitive.
        /// </summary>
        public static void RemoveIncorrectLinesFromContainer(StiComponentsCollection comps)
        {
            if (comps == null) return;

            // A line removed for a lost point leaves its other point alone: repeat until nothing is left to remove.
            while (true)
            {
                var incorrect = new List<StiComponent>();
                Collect(comps, incorrect);
                if (incorrect.Count == 0) return;

                foreach (var comp in incorrect)
                {
                    var parentComps = comp.Parent != null ? comp.Parent.Components : comps;
                    if (parentComps.Contains(comp))
                        parentComps.Remove(comp);
                    else
                        return;
                }
            }
        }

        private static void Collect(StiComponentsCollection comps, List<StiComponent> incorrect)
        {
            foreach (StiComponent comp in comps)
            {
                var line = comp as StiCrossLinePrimitive;
                if (line != null && (line.GetStartPoint() == null || line.GetEndPoint() == null))
                    incorrect.Add(comp);

                var point = comp as StiPointPrimitive;
                if (point != null && point.GetCrossLinePrimitive() == null)
                    incorrect.Add(comp);

                var container = comp as StiContainer;
                if (container != null)
                    Collect(container.Components, incorrect);
            }
        }
    }
}
