using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the base class of the primitives which can cross the bands of a page (vertical lines and
    /// rectangles): their start and end points are kept by point primitives in the bands.
    /// </summary>
    public abstract class StiCrossLinePrimitive : StiLinePrimitive
    {
        #region Methods
        /// <summary>
        /// Returns the start point of the primitive: the start point primitive of the page which refers to it.
        /// </summary>
        public StiStartPointPrimitive GetStartPoint()
        {
            return GetPoint<StiStartPointPrimitive>();
        }

        /// <summary>
        /// Returns the end point of the primitive: the end point primitive of the page which refers to it.
        /// </summary>
        public StiEndPointPrimitive GetEndPoint()
        {
            return GetPoint<StiEndPointPrimitive>();
        }

        private T GetPoint<T>() where T : StiPointPrimitive
        {
            if (Page == null || string.IsNullOrEmpty(Guid))
                return null;

            foreach (StiComponent comp in Page.GetComponents())
            {
                var point = comp as T;
                if (point != null && point.ReferenceToGuid == Guid)
                    return point;
            }
            return null;
        }
        #endregion

        #region this
        protected StiCrossLinePrimitive() : this(RectangleD.Empty)
        {
        }

        protected StiCrossLinePrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
