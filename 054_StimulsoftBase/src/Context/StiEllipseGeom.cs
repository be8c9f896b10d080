namespace Stimulsoft.Base.Context
{
    #region StiEllipseGeom
    /// <summary>
    /// Filled and outlined ellipse inside Rect. Background is a Color or a StiBrush (or null for no fill),
    /// BorderPen is null for no outline, Rect is a RectangleF.
    /// </summary>
    public class StiEllipseGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Ellipse;
            }
        }

        public object Background { get; set; }

        public StiPenGeom BorderPen { get; set; }

        public object Rect { get; set; }

        public StiInteractionDataGeom Interaction { get; set; }
        #endregion

        public StiEllipseGeom(object background, StiPenGeom borderPen, object rect)
        {
            this.Background = background;
            this.BorderPen = borderPen;
            this.Rect = rect;
        }
    }
    #endregion
}
