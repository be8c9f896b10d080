namespace Stimulsoft.Base.Context
{
    #region StiBorderGeom
    /// <summary>
    /// Filled and outlined rectangle. Background is a Color or a StiBrush (or null for no fill),
    /// BorderPen is null for no outline, Rect is a RectangleF.
    /// </summary>
    public class StiBorderGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Border;
            }
        }

        public object Background { get; set; }

        public StiPenGeom BorderPen { get; set; }

        public object Rect { get; set; }

        /// <summary>
        /// The fill while the mouse is over the rectangle (the web viewer draws it), null for none.
        /// </summary>
        public object HotBackground { get; set; }

        public StiInteractionDataGeom Interaction { get; set; }

        public int ElementIndex { get; set; } = -1;
        #endregion

        public StiBorderGeom(object background, StiPenGeom borderPen, object rect)
        {
            this.Background = background;
            this.BorderPen = borderPen;
            this.Rect = rect;
        }
    }
    #endregion
}
