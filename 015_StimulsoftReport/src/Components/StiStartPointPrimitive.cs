using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the point which holds the start of a cross-line primitive.
    /// </summary>
    public class StiStartPointPrimitive : StiPointPrimitive
    {
        #region StiComponent override
        public override StiComponent CreateNew()
        {
            return new StiStartPointPrimitive();
        }
        #endregion

        #region this
        public StiStartPointPrimitive() : this(RectangleD.Empty)
        {
        }

        public StiStartPointPrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
