using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiTableGeom
    /// <summary>
    /// Base of the geoms of a table layout: each has its kind and the rectangle it takes.
    /// </summary>
    public abstract class StiTableGeom
    {
        #region Properties
        public abstract StiTableGeomType Type { get; }

        public RectangleF Rect { get; set; }
        #endregion

        #region Methods
        protected StiTableGeom(RectangleF rect)
        {
            this.Rect = rect;
        }
        #endregion
    }
    #endregion
}
