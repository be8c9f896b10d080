/*
 * Works out the look a dashboard button draws in each state from the element's own settings, its
 * per-state overrides and its dashboard control style. GetDefault builds the normal state and
 * swaps any style or unset brush for a solid color from the style. GetPressed, GetHovered and
 * GetChecked each start from a clone of the matching entry in VisualStates. They fill a missing
 * border, font and icons from GetDefault, then settle each brush through FillBrush using the
 * style's hot or selected colors; pressed and checked share the selected colors. Nothing is
 * cached, so each call reads the style again.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Components.Button
{
    public static class StiButtonVisualStatesHelper
    {
        public static StiButtonVisualState GetDefault(this StiButtonElement element)
        {
            var style = StiDashboardStyleHelper.GetControlStyle(element);
            var font = StiDashboardStyleHelper.GetElementFontFromStyle(element, element.Font);

            var state = new StiButtonVisualState
            {
                Border = element.Border,
                Brush = element.Brush,
                Font = font,
                IconSet = element.IconSet,
                IconBrush = element?.IconBrush,
                TextBrush = element.TextBrush
            };

            // A StiStyleBrush, a null or a StiDefaultBrush means no explicit color, so the style's
            // back color is used. A solid or other brush set on the element is kept.
            if (IsStyle(state.Brush) || IsDefault(state.Brush))
                state.Brush = new StiSolidBrush(style.BackColor);

            if (IsStyle(state.TextBrush) || IsDefault(state.TextBrush))
                state.TextBrush = new StiSolidBrush(style.ForeColor);

            if (IsStyle(state.IconBrush) || IsDefault(state.IconBrush))
                state.IconBrush = new StiSolidBrush(style.GlyphColor);

            return state;
        }

        public static StiButtonVisualState GetPressed(this StiButtonElement element)
        {
            var style = StiDashboardStyleHelper.GetControlStyle(element);
            var defaultState = GetDefault(element);

            var state = element.VisualStates.Pressed.Clone() as StiButtonVisualState;
            state.Border = state.Border ?? defaultState.Border;
            state.Font = state.Font ?? defaultState.Font;

            // The fallback passed in is element.Brush, not the resolved default brush, so
            // FillBrush resolves a style brush on the element again here.
            state.Brush = FillBrush(element.Brush, style.SelectedBackColor, state.Brush);
            state.TextBrush = FillBrush(element.TextBrush, style.SelectedForeColor, state.TextBrush);
            state.IconBrush = FillBrush(element.IconBrush, style.SelectedGlyphColor, state.IconBrush);

            // Icons are filled one by one, so a pressed state can set only CheckedIcon and still
            // show the normal Icon.
            state.IconSet.Icon = state.IconSet.Icon ?? defaultState.IconSet.Icon;
            state.IconSet.CheckedIcon = state.IconSet.CheckedIcon ?? defaultState.IconSet.CheckedIcon;
            state.IconSet.UncheckedIcon = state.IconSet.UncheckedIcon ?? defaultState.IconSet.UncheckedIcon;

            return state;
        }

        public static StiButtonVisualState GetHovered(this StiButtonElement element)
        {
            var style = StiDashboardStyleHelper.GetControlStyle(element);
            var defaultState = GetDefault(element);

            var state = element.VisualStates.Hover.Clone() as StiButtonVisualState;
            state.Border = state.Border ?? defaultState.Border;
            state.Font = state.Font ?? defaultState.Font;

            state.Brush = FillBrush(element.Brush, style.HotBackColor, state.Brush);
            state.TextBrush = FillBrush(element.TextBrush, style.HotForeColor, state.TextBrush);
            state.IconBrush = FillBrush(element.IconBrush, style.HotGlyphColor, state.IconBrush);

            state.IconSet.Icon = state.IconSet.Icon ?? defaultState.IconSet.Icon;
            state.IconSet.CheckedIcon = state.IconSet.CheckedIcon ?? defaultState.IconSet.CheckedIcon;
            state.IconSet.UncheckedIcon = state.IconSet.UncheckedIcon ?? defaultState.IconSet.UncheckedIcon;

            return state;
        }

        public static StiButtonVisualState GetChecked(this StiButtonElement element)
        {
            var style = StiDashboardStyleHelper.GetControlStyle(element);
            var defaultState = GetDefault(element);

            var state = element.VisualStates.Checked.Clone() as StiButtonVisualState;
            state.Border = state.Border ?? defaultState.Border;
            state.Font = state.Font ?? defaultState.Font;

            state.Brush = FillBrush(element.Brush, style.SelectedBackColor, state.Brush);
            state.TextBrush = FillBrush(element.TextBrush, style.SelectedForeColor, state.TextBrush);
            state.IconBrush = FillBrush(element.IconBrush, style.SelectedGlyphColor, state.IconBrush);

            state.IconSet.Icon = state.IconSet.Icon ?? defaultState.IconSet.Icon;
            state.IconSet.CheckedIcon = state.IconSet.CheckedIcon ?? defaultState.IconSet.CheckedIcon;
            state.IconSet.UncheckedIcon = state.IconSet.UncheckedIcon ?? defaultState.IconSet.UncheckedIcon;

            return state;
        }

        /// <summary>
        /// Picks a state brush by precedence. An unset state brush follows the element brush, which
        /// itself means the style color when it is a style brush. A style brush on the state means
        /// the style color, and any other state brush wins. Example for hover: with the state brush
        /// null and the element brush solid red, the result is red; with the element brush a
        /// StiStyleBrush, it is HotBackColor instead.
        /// </summary>
        private static StiBrush FillBrush(StiBrush elementBrush, System.Drawing.Color styleColor, StiBrush stateBrush)
        {
            if (IsDefault(stateBrush) && IsStyle(elementBrush))
                return new StiSolidBrush(styleColor);

            if (IsDefault(stateBrush))
                return elementBrush;

            if (IsStyle(stateBrush))
                return new StiSolidBrush(styleColor);

            return stateBrush;
        }

        private static bool IsDefault(StiBrush brush)
        {
            // Null and StiDefaultBrush count alike as unset.
            return brush == null || brush is StiDefaultBrush;
        }

        private static bool IsStyle(StiBrush brush)
        {
            return brush is StiStyleBrush;
        }
    }
}
