using System.Collections.Generic;

namespace Stimulsoft.Base.Context
{
    #region StiPathGeom
    /// <summary>
    /// Path made of the segments in Geoms, filled with Background and outlined with Pen. Rect is
    /// the bounds (a RectangleF) or GetBoundsState, which asks the painter to measure the path.
    /// </summary>
    public class StiPathGeom : StiGeom
    {
        #region Static.Fields
        /// <summary>
        /// A single shared instance, so it only serves as a marker compared by reference.
        /// </summary>
        public static object GetBoundsState = new object();
        #endregion

        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Path;
            }
        }

        public object Background { get; set; }

        public StiPenGeom Pen { get; set; }

        public object Rect { get; set; }

        /// <summary>
        /// The list is stored as given, not copied.
        /// </summary>
        public List<StiSegmentGeom> Geoms { get; set; }

        /// <summary>
        /// The object that drew the path (a cell geom, a visual), kept for hit testing.
        /// </summary>
        public object Tag { get; set; }

        public StiInteractionDataGeom Interaction { get; set; }

        public int ElementIndex { get; set; } = -1;

        public string ToolTip { get; set; }
        #endregion

        public StiPathGeom(object background, StiPenGeom pen, List<StiSegmentGeom> geoms, object rect, object tag)
        {
            this.Background = background;
            this.Pen = pen;
            this.Geoms = geoms;
            this.Rect = rect;
            this.Tag = tag;
        }
    }
    #endregion
}
