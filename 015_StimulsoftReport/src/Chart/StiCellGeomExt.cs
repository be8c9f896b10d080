using System;
using System.Collections.Generic;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Finds the parts of a rendered chart under a point (the geoms are placed in the chart's coordinates): the parts
    /// that take the mouse (IStiGeomInteraction), the innermost and the last drawn first; a type not to use is passed over.
    /// </summary>
    public static class StiCellGeomExt
    {
        #region Methods
        public static StiCellGeom GetGeomAt(this StiCellGeom geom, StiCellGeom parent, float x, float y, Type typeNotUse = null)
        {
            var geoms = new List<IStiGeomInteraction>();
            CollectGeomsAt(parent, x, y, typeNotUse, geoms, true);
            return geoms.Count > 0 ? geoms[0] as StiCellGeom : null;
        }

        public static List<IStiGeomInteraction> GetGeomsAt(this StiCellGeom geom, StiCellGeom parent, float x, float y, Type typeNotUse = null)
        {
            var geoms = new List<IStiGeomInteraction>();
            CollectGeomsAt(parent, x, y, typeNotUse, geoms, false);
            return geoms;
        }

        /// <summary>
        /// The place of a part of the chart: the geoms are placed in the chart's coordinates, so it is the part's own.
        /// </summary>
        public static System.Drawing.RectangleF GetRect(this StiCellGeom parent, StiCellGeom geom)
        {
            return geom.ClientRectangle;
        }

        private static void CollectGeomsAt(StiCellGeom parent, float x, float y, Type typeNotUse, List<IStiGeomInteraction> geoms, bool firstOnly)
        {
            if (parent?.ChildGeoms == null) return;

            for (var index = parent.ChildGeoms.Count - 1; index >= 0; index--)
            {
                if (firstOnly && geoms.Count > 0) return;

                var child = parent.ChildGeoms[index];
                CollectGeomsAt(child, x, y, typeNotUse, geoms, firstOnly);

                if (firstOnly && geoms.Count > 0) return;
                if (child is IStiGeomInteraction interaction && child.Contains(x, y) &&
                    (typeNotUse == null || !typeNotUse.IsInstanceOfType(child)))
                    geoms.Add(interaction);
            }
        }
        #endregion
    }
}
