using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the point which holds the end of a cross-line primitive.
    /// </summary>
    public class StiEndPointPrimitive : StiPointPrimitive
    {
        #region StiComponent override
        public override StiComponent CreateNew()
        {
            return new StiEndPointPrimitive();
        }
        #endregion

        #region this
        public StiEndPointPrimitive() : this(RectangleD.Empty)
        {
        }

        public StiEndPointPrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
