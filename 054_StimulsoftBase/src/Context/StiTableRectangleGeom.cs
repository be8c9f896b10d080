using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiTableRectangleGeom
    /// <summary>
    /// A rectangle of a table filled with a color: a header or row ground.
    /// </summary>
    public class StiTableRectangleGeom : StiTableGeom
    {
        #region Properties
        public override StiTableGeomType Type => StiTableGeomType.Rectangle;

        public Color Color { get; set; }
        #endregion

        #region Methods
        public StiTableRectangleGeom(Color color, RectangleF rect) 
            : base(rect)
        {
            this.Color = color;
        }
        #endregion
    }
    #endregion
}
