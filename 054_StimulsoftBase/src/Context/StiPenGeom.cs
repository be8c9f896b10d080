using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiPenGeom
    /// <summary>
    /// Pen description used by the drawing steps: a brush (a Color or a StiBrush), a width, a
    /// dash style and an alignment.
    /// </summary>
    public class StiPenGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Pen;
            }
        }

        public object Brush { get; set; }

        public float Thickness { get; set; } = 1f;

        public StiPenStyle PenStyle { get; set; } = StiPenStyle.Solid;
        #endregion

        #region Methods
        /// <summary>
        /// Uses a width of 1 when none is given.
        /// </summary>
        public StiPenGeom(Color color)
            : this(color, 1f)
        {
        }

        public StiPenGeom(Color color, float thickness)
        {
            this.Brush = color;
            this.Thickness = thickness;
        }
        #endregion
    }
    #endregion
}
