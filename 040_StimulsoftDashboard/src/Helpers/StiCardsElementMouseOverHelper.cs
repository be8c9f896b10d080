using System.Runtime.CompilerServices;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The mouse over a cards element in the viewer: the point (the element's control sets it as the mouse moves)
    /// and the cell found under it while the cards are drawn (its value names the tooltips and hyperlinks).
    /// </summary>
    public static class StiCardsElementMouseOverHelper
    {
        #region class State
        private class State
        {
            public PointD? Point;

            public StiCardsElementMouseOverData Data;
        }
        #endregion

        #region Fields
        private static readonly ConditionalWeakTable<object, State> states = new ConditionalWeakTable<object, State>();
        #endregion

        #region Methods
        public static void SetMouseOverPoint(IStiElement element, PointD point)
        {
            if (element != null)
                states.GetOrCreateValue(element).Point = point;
        }

        public static PointD? GetMouseOverPoint(IStiElement element)
        {
            return element != null && states.TryGetValue(element, out var state) ? state.Point : null;
        }

        public static void SetMouseOverData(IStiElement element, StiCardsElementMouseOverData data)
        {
            if (element != null)
                states.GetOrCreateValue(element).Data = data;
        }

        public static StiCardsElementMouseOverData GetMouseOverData(IStiElement element)
        {
            return element != null && states.TryGetValue(element, out var state) ? state.Data : null;
        }

        /// <summary>
        /// Forgets the point and the cell (the mouse left the element).
        /// </summary>
        public static void ResetMouseOver(IStiElement element)
        {
            if (element != null)
                states.Remove(element);
        }
        #endregion
    }
}
