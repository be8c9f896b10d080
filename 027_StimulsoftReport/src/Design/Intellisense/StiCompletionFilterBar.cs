/*
 * Keeps a row of toggle buttons, one for each completion category present, drawn and hit-tested by
 * a host control in its own client coordinates. The host calls SetCategories with the categories
 * in the current list, then Layout with the strip rectangle, then Paint; mouse input goes through
 * HitTest, HoverIndex and Toggle. Buttons always follow the fixed order array, whatever order the
 * input has. Active categories are a set that survives SetCategories except for categories no
 * longer present, and each successful Toggle raises CategoriesChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// A row of category toggle buttons.
    /// More than one category may be active at once.
    /// </summary>
    internal sealed class StiCompletionFilterBar
    {
        /// <summary>
        /// Raised only by Toggle; ClearActive and SetCategories change the active set without
        /// raising it.
        /// </summary>
        public event EventHandler CategoriesChanged;

        /// <summary>
        /// Fixes the left-to-right button order; a category missing from this array never gets a
        /// button.
        /// </summary>
        private static readonly StiCompletionCategory[] order =
        {
            StiCompletionCategory.DataSource,
            StiCompletionCategory.BusinessObject,
            StiCompletionCategory.SystemVariable,
            StiCompletionCategory.UserVariable,
            StiCompletionCategory.SystemFunction,
            StiCompletionCategory.DashboardFunction,
            StiCompletionCategory.UserFunction,
            StiCompletionCategory.Format,
            StiCompletionCategory.HtmlTag,
            StiCompletionCategory.Resource
        };

        /// <summary>
        /// Buttons are rebuilt by SetCategories; each index here is the index used by HitTest,
        /// Toggle and HoverIndex.
        /// </summary>
        private readonly List<CategoryButton> buttons = new();
        /// <summary>
        /// Several categories can be active at once; membership is by category, not by button
        /// index.
        /// </summary>
        private readonly HashSet<StiCompletionCategory> active = new();
        /// <summary>
        /// The strip last passed to Layout; Paint draws the separator line along its top.
        /// </summary>
        private Rectangle bounds;
        /// <summary>
        /// Set by the host from HitTest results; -1 means no button is hovered.
        /// </summary>
        private int hoverIndex = -1;

        private readonly int buttonSize;
        private readonly int iconSize;
        private readonly int gap;
        private readonly int pad;
        private readonly int separator;

        public bool HasButtons => buttons.Count > 0;

        public int ActiveCount => active.Count;

        public bool IsActive(StiCompletionCategory category) => active.Contains(category);

        /// <summary>
        /// The bar keeps a fixed height even while it holds no buttons.
        /// </summary>
        public int PreferredHeight => buttonSize + pad * 2 + separator;

        public int HoverIndex
        {
            get => hoverIndex;
            set => hoverIndex = value;
        }

        public StiCompletionFilterBar()
        {
            buttonSize = StiScale.XXI(24);
            iconSize = StiScale.XXI(16);
            gap = StiScale.XXI(2);
            pad = StiScale.XXI(4);
            separator = StiScale.YYI(1);
        }

        /// <summary>
        /// Each category appears at most once because order lists each once, so duplicates in
        /// present add nothing.
        /// </summary>
        public void SetCategories(ICollection<StiCompletionCategory> present)
        {
            buttons.Clear();

            foreach (var category in order)
            {
                if (!present.Contains(category))
                    continue;

                buttons.Add(new CategoryButton
                {
                    Category = category,
                    Icon = GetIcon(category),
                    Tooltip = GetTooltip(category)
                });
            }

            // Drop active selections for categories that are no longer present.
            active.RemoveWhere(category => !present.Contains(category));
            // Old button indices are meaningless after a rebuild, so the hover is reset.
            hoverIndex = -1;
        }

        public void ClearActive()
        {
            // Raises no event, so the host must refresh its own filtering after calling this.
            active.Clear();
        }

        public void Layout(Rectangle strip)
        {
            bounds = strip;

            // Buttons sit below the one-pixel separator plus padding. With scale 1, strip.X 0
            // gives button x positions 4, 30, 56, each 24 wide with a gap of 2.
            int x = strip.X + pad;
            int y = strip.Y + separator + pad;

            foreach (var button in buttons)
            {
                button.Bounds = new Rectangle(x, y, buttonSize, buttonSize);
                x += buttonSize + gap;
            }
        }

        /// <summary>
        /// Index of the button under the given point in the editor's client coordinates, or -1.
        /// </summary>
        public int HitTest(Point p)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                // Returns the first match; buttons do not overlap, and before Layout their bounds
                // are empty and never match.
                if (buttons[i].Bounds.Contains(p))
                    return i;
            }
            return -1;
        }

        public string TooltipAt(int index)
        {
            // Returns null for any index outside the button range, including the -1 hover value.
            return index >= 0 && index < buttons.Count ? buttons[index].Tooltip : null;
        }

        /// <summary>
        /// Toggles the category of the button at the given index.
        /// Returns true when a toggle happened.
        /// </summary>
        public bool Toggle(int index)
        {
            if (index < 0 || index >= buttons.Count)
                return false;

            var category = buttons[index].Category;
            // Remove returns false when the category was not active, so each call flips its state.
            if (!active.Remove(category))
                active.Add(category);

            CategoriesChanged?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public void Paint(Graphics g)
        {
            if (buttons.Count == 0)
                return;

            SmoothingMode prevSmoothing = g.SmoothingMode;
            // Lines and icons are drawn without smoothing; anti-aliasing is turned on only while
            // filling the rounded highlight.
            g.SmoothingMode = SmoothingMode.None;

            using (var borderPen = new Pen(StiUX.InputBorder))
            {
                g.DrawLine(borderPen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
            }

            for (int i = 0; i < buttons.Count; i++)
            {
                var button = buttons[i];
                bool isActive = active.Contains(button.Category);
                bool isHover = i == hoverIndex;

                if (isActive || isHover)
                {
                    // The selected color wins when a button is both active and hovered.
                    var fill = isActive ? StiUX.ItemBackgroundSelected : StiUX.ItemBackgroundMouseOver;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    using (var path = StiPopupRounding.CreateRoundedPath(button.Bounds, StiScale.XXI(4)))
                    using (var brush = new SolidBrush(fill))
                    {
                        g.FillPath(brush, path);
                    }
                    g.SmoothingMode = SmoothingMode.None;
                }

                if (button.Icon != null)
                {
                    // Centers the icon in its button; with sizes 24 and 16 it is inset by 4 on
                    // each side.
                    int ix = button.Bounds.X + (button.Bounds.Width - iconSize) / 2;
                    int iy = button.Bounds.Y + (button.Bounds.Height - iconSize) / 2;
                    g.DrawImage(button.Icon, new Rectangle(ix, iy, iconSize, iconSize));
                }
            }

            // Restores the caller's smoothing mode, since the Graphics belongs to the host.
            g.SmoothingMode = prevSmoothing;
        }

        private static Image GetIcon(StiCompletionCategory category)
        {
            switch (category)
            {
                case StiCompletionCategory.DataSource:
                    return StiCompletionIcons.DataSources();
                case StiCompletionCategory.BusinessObject:
                    return StiCompletionIcons.BusinessObjects();
                case StiCompletionCategory.SystemVariable:
                    return StiDataImages.Get("SystemVariable");
                case StiCompletionCategory.UserVariable:
                    return StiDataImages.Get("Variable");
                case StiCompletionCategory.SystemFunction:
                    return StiDataImages.Get("Function");
                // Dashboard functions use the same image as system functions.
                case StiCompletionCategory.DashboardFunction:
                    return StiDataImages.Get("Function");
                case StiCompletionCategory.UserFunction:
                    return StiDataImages.Get("UserFunction");
                case StiCompletionCategory.Format:
                    return StiDataImages.Get("Format");
                case StiCompletionCategory.HtmlTag:
                    return StiDataImages.Get("HtmlTag");
                case StiCompletionCategory.Resource:
                    return StiDataImages.Get("Resource");
                // A null icon makes Paint draw only the button background.
                default:
                    return null;
            }
        }

        private static string GetTooltip(StiCompletionCategory category)
        {
            switch (category)
            {
                case StiCompletionCategory.DataSource:
                    return StiLocalization.Get("PropertyMain", "DataSources");
                case StiCompletionCategory.BusinessObject:
                    return StiLocalization.Get("Report", "BusinessObjects");
                case StiCompletionCategory.SystemVariable:
                    return StiLocalization.Get("PropertyMain", "SystemVariables");
                case StiCompletionCategory.UserVariable:
                    return StiLocalization.Get("PropertyMain", "Variables");
                case StiCompletionCategory.SystemFunction:
                    return StiLocalization.Get("PropertyMain", "Functions");
                case StiCompletionCategory.DashboardFunction:
                    return "Dashboard Functions";
                case StiCompletionCategory.UserFunction:
                    return "User Functions";
                case StiCompletionCategory.Format:
                    return StiLocalization.Get("FormFormatEditor", "Formats");
                case StiCompletionCategory.HtmlTag:
                    return StiLocalization.Get("PropertyMain", "HtmlTags");
                case StiCompletionCategory.Resource:
                    return StiLocalization.Get("PropertyMain", "Resources");
                // Categories without a case get an empty tooltip.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Mutable holder; Bounds stays empty until Layout assigns it.
        /// </summary>
        private sealed class CategoryButton
        {
            public StiCompletionCategory Category;
            public Image Icon;
            public string Tooltip;
            public Rectangle Bounds;
        }
    }
}
