using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the base class of the primitives (the lines, rectangles and their points), which the
    /// painters of containers draw after the other components.
    /// </summary>
    public abstract class StiPrimitive : StiComponent
    {
        #region Constructors
        protected StiPrimitive() : this(RectangleD.Empty)
        {
        }

        protected StiPrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
