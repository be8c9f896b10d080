namespace Stimulsoft.Base.Context
{
    #region StiLineGeom
    /// <summary>
    /// Straight line from (X1, Y1) to (X2, Y2) drawn with Pen.
    /// </summary>
    public class StiLineGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Line;
            }
        }

        public StiPenGeom Pen { get; set; }

        public float X1 { get; set; }

        public float Y1 { get; set; }

        public float X2 { get; set; }

        public float Y2 { get; set; }
        #endregion

        public StiLineGeom(StiPenGeom pen, float x1, float y1, float x2, float y2)
        {
            this.Pen = pen;
            this.X1 = x1;
            this.Y1 = y1;
            this.X2 = x2;
            this.Y2 = y2;
        }
    }
    #endregion
}
