using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The title of the element that the designer's in-place editor focuses (the mouse is over it): the
    /// painters draw its buttons (sort) there. The designer sets the focused component and whether the
    /// sort button is under the mouse; none is focused outside the designer.
    /// </summary>
    public static class StiInplaceEditorTitleElement
    {
        #region Properties
        public static StiComponent FocusedComponent { get; set; }

        public static bool IsSortButtonFocused { get; set; }

        public static bool IsSelectColumnsButtonFocused { get; set; }

        /// <summary>
        /// The view-state button under the mouse (-1: none).
        /// </summary>
        public static int FocusedViewStateIndex { get; set; } = -1;
        #endregion

        #region Methods
        public static bool IsComponentFocused(StiComponent component)
        {
            return component != null && FocusedComponent == component;
        }

        public static bool IsSortFocused(StiComponent component)
        {
            return IsComponentFocused(component) && IsSortButtonFocused;
        }

        /// <summary>
        /// The sort button: a square of the title's height at its right edge; empty where the title is
        /// less than two such squares wide.
        /// </summary>
        public static RectangleD GetSimpleSortRect(RectangleD rect, StiComponent component)
        {
            var size = rect.Height;
            if (size <= 0 || rect.Width < size * 2)
                return RectangleD.Empty;

            return new RectangleD(rect.Right - size, rect.Y, size, size);
        }

        public static bool IsSelectColumnsFocused(StiComponent component)
        {
            return IsComponentFocused(component) && IsSelectColumnsButtonFocused;
        }

        /// <summary>
        /// The select-columns button of a table: the square left of the sort button; empty where the title is less
        /// than three such squares wide.
        /// </summary>
        public static RectangleD GetSimpleSelectColumnsRect(RectangleD rect, StiComponent component)
        {
            var size = rect.Height;
            if (size <= 0 || rect.Width < size * 3)
                return RectangleD.Empty;

            return new RectangleD(rect.Right - size * 2, rect.Y, size, size);
        }

        public static bool IsViewStateFocused(StiComponent component, int index)
        {
            return IsComponentFocused(component) && FocusedViewStateIndex == index;
        }

        /// <summary>
        /// The view-state button of the index: squares of the title's height leftwards from its right edge, after the
        /// sort button where the element has one; empty where the title is too narrow for it and one more square.
        /// </summary>
        public static RectangleD GetSimpleViewStateRect(RectangleD rect, StiComponent component, bool isAllowUserSorting, int index)
        {
            var size = rect.Height;
            var position = index + (isAllowUserSorting ? 2 : 1);
            if (size <= 0 || rect.Width < size * (position + 1))
                return RectangleD.Empty;

            return new RectangleD(rect.Right - size * position, rect.Y, size, size);
        }
        #endregion
    }
}
