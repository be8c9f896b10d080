using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Where the mouse is over an element in the viewer, and the item under it that the element's visual found while
    /// drawing (its data: the constants of the tooltip and hyperlink); each element kind keeps its own (a closed type a kind).
    /// A viewer's control asks for its element before it has drawn one (no element yet): that asks for nothing.
    /// </summary>
    public abstract class StiElementMouseOverHelper<TData> where TData : class
    {
        #region Fields
        private static readonly Dictionary<IStiElement, PointD> elementToMouseOverPoint = new Dictionary<IStiElement, PointD>();
        private static readonly Dictionary<IStiElement, TData> elementToMouseOverData = new Dictionary<IStiElement, TData>();
        #endregion

        #region Methods
        /// <summary>
        /// A new point forgets the item found at the last one.
        /// </summary>
        public static void SetMouseOverPoint(IStiElement element, PointD point)
        {
            if (element == null) return;

            lock (elementToMouseOverPoint)
            {
                elementToMouseOverPoint[element] = point;
                elementToMouseOverData.Remove(element);
            }
        }

        /// <summary>
        /// The point, multiplied by StiScale.Factor with applyScale; null where the mouse is not over the element.
        /// </summary>
        public static PointD? GetMouseOverPoint(IStiElement element, bool applyScale = true)
        {
            lock (elementToMouseOverPoint)
            {
                if (element == null || !elementToMouseOverPoint.TryGetValue(element, out var point))
                    return null;

                var scale = applyScale ? StiScale.Factor : 1d;
                return new PointD(point.X * scale, point.Y * scale);
            }
        }

        public static void SetMouseOverData(IStiElement element, TData data)
        {
            lock (elementToMouseOverPoint)
                elementToMouseOverData[element] = data;
        }

        public static TData GetMouseOverData(IStiElement element)
        {
            lock (elementToMouseOverPoint)
                return element != null && elementToMouseOverData.TryGetValue(element, out var data) ? data : null;
        }

        public static void ResetMouseOver(IStiElement element)
        {
            if (element == null) return;

            lock (elementToMouseOverPoint)
            {
                elementToMouseOverPoint.Remove(element);
                elementToMouseOverData.Remove(element);
            }
        }
        #endregion
    }
}
