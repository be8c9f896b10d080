/*
 * Exports a dashboard list box element as report components: each item becomes a text box,
 * optionally preceded by a check box or radio mark, and long lists are split across rendered
 * pages. Render first lays all items into a temporary clone of the destination panel. It then
 * repeatedly moves the items that fit into the destination and carries the rest onto a new panel
 * on the next rendered page. The data-driven RenderItems overload fetches the item values and
 * derives a label and check style for each item from the element's user filters. It passes these
 * parallel lists to the layout overload, which places the optional Show All item and the values in
 * a vertical column or a horizontal row, creating each item's components through RenderItem and
 * RenderCheckControl.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Export.Tools;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Font = System.Drawing.Font;
using Bitmap = System.Drawing.Bitmap;
using Graphics = System.Drawing.Graphics;
using Color = System.Drawing.Color;

namespace Stimulsoft.Dashboard.Export.Tools
{
    public class StiListBoxElementExportTool : StiElementExportTool
    {
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            // When the empty-data message is drawn instead, no items are rendered.
            if (RenderEmptyDataMessage(element, destination, rect, settings)) return;

            var report = destination.Report;
            var page = destination.Page;

            var listBox = element as StiListBoxElement;
            // Items are first laid out in this clone so they can be distributed afterwards; the
            // destination itself only receives items that fit.
            var pnl = destination.Clone(true, false) as StiPanel;
            var isSingleElement = settings.RenderSingleElement && (settings.Format is StiDashboardExportFormat.Excel or StiDashboardExportFormat.Image);
            // Unless the export is limited to one page, or a single element goes to Excel or an
            // image, the layout height is made unbounded. Vertical layout then does not stop at
            // the element's bottom edge, and every item is produced for pagination.
            if (!settings.RenderSinglePage || isSingleElement)
            {
                rect.Height = int.MaxValue;
            }
            bool allowOpacity = IsAllowOpacity(settings);
            var scaleFactor = GetScaleFactor(destination, settings);
            RenderItems(pnl, rect, element, allowOpacity, scaleFactor);
            // topMargin serves as the index of the rendered page being filled; it starts at the
            // first page and is incremented for each overflow page.
            var topMargin = 0;
            var top = destination.Top;
            if (pnl.Components.Count > 0)
            {
                // Overflow panels are placed at this top: the original panel top plus the highest
                // item offset.
                top += pnl.GetComponentsList().Min(c => c.Top);
            }

            while (true)
            {
                var components = pnl.GetComponentsList();
                var counter = 0;
                foreach (var component in components)
                {
                    var bottom = component.Bottom;
                    var leftPosition = component.Left;
                    if (component is IStiShape)
                    {
                        // Shapes get an extra third of an item height in the fit test, so they
                        // need more free space below them to count as fitting.
                        bottom += StiElementConsts.ListBox.ItemHeight / 3;
                    }
                    if (listBox != null)
                    {
                        // && binds tighter than ||, so counter == 0 stands on its own: the first
                        // remaining component always moves, in either orientation, which makes
                        // every pass progress. Vertical lists move items whose bottom fits within
                        // the panel height; horizontal lists move items whose left edge lies
                        // within the panel width.
                        if ((listBox.Orientation == StiItemOrientation.Vertical && bottom <= destination.Height) ||
                            (listBox.Orientation == StiItemOrientation.Horizontal && leftPosition <= destination.Width || counter == 0))
                        {
                            pnl.Components.Remove(component);
                            destination.Components.Add(component);
                        }
                    }
                    else if (bottom <= destination.Height)
                    {
                        pnl.Components.Remove(component);
                        destination.Components.Add(component);
                    }
                    counter++;
                }
                // Single-page exports stop after the first pass and leave behind whatever did not
                // fit; otherwise the loop ends once every item has been moved.
                if (settings != null && settings.RenderSinglePage || pnl.Components.Count == 0) break;
                var minTop = pnl.GetComponentsList().Min(c => c.Top);
                pnl.GetComponentsList().ForEach(c =>
                {
                    // Shifts the remaining items up so the highest of them sits at a top of 1,
                    // e.g. items at 210 and 231 move to 1 and 22.
                    c.Top -= minTop - 1;
                });
                // Reuses an existing rendered page at this index, otherwise appends a copy of the
                // current page.
                if (report.RenderedPages.Count <= ++topMargin)
                {
                    report.RenderedPages.Add(page.Clone(true, false) as StiPage);
                }
                page = report.RenderedPages[topMargin];
                destination = destination.Clone(true, false) as StiPanel;
                // Single-element exports place the continuation panel at the page origin; others
                // use the computed top and keep the left position of the cloned panel.
                if (settings != null && settings.RenderSingleElement)
                {
                    destination.Top = 0;
                    destination.Left = 0;
                }
                else
                {
                    destination.Top = top;
                }
                page.Components.Add(destination);
            }

            // Every component on every rendered page is tied to the report and to the page
            // variable as it stands after the loop.
            foreach (StiPage renderedPage in destination.Report.RenderedPages)
            {
                renderedPage.GetComponentsList().ForEach(c =>
                {
                    c.Report = report;
                    c.Page = page;
                });
            }
        }

        /// <summary>
        /// Derives an item's check mark from the element's user filters. Radio-style lists (single
        /// selection with check type) use circle styles; others use rectangle styles. With no
        /// filters, rectangle lists show every item checked and radio lists show none checked. Any
        /// IsFalse filter unchecks everything. EqualTo filters check only items whose label or
        /// value matches. Otherwise NotEqualTo filters uncheck matching items and check the rest,
        /// and any other filter set leaves the item unchecked. E.g. EqualTo "B" on items A and B
        /// leaves A unchecked and B checked.
        /// </summary>
        private StiCheckStyle GetCheckStyle(IStiElement element, StiListBoxItem item)
        {
            var filtersElement = element as IStiUserFilters;
            var isColumnFilter = (element is StiListBoxElement listBoxColumn)
                && listBoxColumn.SelectionMode == StiItemSelectionMode.Single
                && listBoxColumn.SelectionType == StiListBoxSelectionType.Check;

            StiCheckStyle defaultCheckStyleValue = isColumnFilter ? StiCheckStyle.DotCircle : StiCheckStyle.CheckRectangle;
            StiCheckStyle stopCheckStyleValue = isColumnFilter ? StiCheckStyle.NoneCircle : StiCheckStyle.NoneRectangle;
            // The element must implement IStiUserFilters, because the cast result is dereferenced
            // without a check.
            if (!filtersElement.UserFilters.Any())
            {
                return isColumnFilter ? stopCheckStyleValue : defaultCheckStyleValue;
            }

            if (filtersElement.UserFilters.Any(f => f.Condition == StiDataFilterCondition.IsFalse))
            {
                return stopCheckStyleValue;
            }

            // Both the display text and the underlying value are compared, so a filter stored in
            // either form matches.
            var itemLabel = item?.ToString();
            var itemValue = item?.Value?.ToString();

            if (filtersElement.UserFilters.Any(f => f.Condition == StiDataFilterCondition.EqualTo))
            {
                if (filtersElement.UserFilters.Any(f => f.Condition == StiDataFilterCondition.EqualTo && (f.Value == itemLabel || f.Value == itemValue)))
                {
                    return defaultCheckStyleValue;
                }
                return stopCheckStyleValue;
            }
            if (filtersElement.UserFilters.Any(f => f.Condition == StiDataFilterCondition.NotEqualTo))
            {
                if (filtersElement.UserFilters.Any(f => f.Condition == StiDataFilterCondition.NotEqualTo && (f.Value == itemLabel || f.Value == itemValue)))
                {
                    return stopCheckStyleValue;
                }
                return defaultCheckStyleValue;
            }

            return stopCheckStyleValue;
        }

        /// <summary>
        /// Fetches the element's data from the cache and builds the item list, honoring ShowBlanks.
        /// It turns the items into parallel lists of labels, check styles and expander flags of
        /// equal length; null items get an empty label and no item is expanded here.
        /// </summary>
        protected virtual void RenderItems(StiPanel destination, RectangleD rect, IStiElement element, bool allowOpacity, double scaleFactor)
        {
            var values = StiElementDataCache.TryToGetOrCreate(element, StiDataRequestOption.All);

            // No data means no components are added.
            if (values == null) return;

            var filtersElement = element as IStiUserFilters;
            var listBox = element as StiListBoxElement;
            var itemValues = StiListBoxHelper.FetchItems(listBox, values, listBox.ShowBlanks);

            var labels = itemValues?.Select(i => i == null ? string.Empty: i.ToString()).ToList();
            var checkStyles = itemValues?.Select(i => GetCheckStyle(element, i)).ToList();
            var expanders = itemValues?.Select(i => false).ToList();

            RenderItems(destination, rect, element, labels, checkStyles, expanders, allowOpacity, scaleFactor);
        }

        /// <summary>
        /// Lays out items starting at rect's top-left corner. Multi-selection draws check boxes,
        /// and single-selection check lists draw radio marks. Vertical items take the full rect
        /// width at a fixed scaled height. Horizontal items share a computed width at the rect
        /// height. Each item is followed by a gap of 1.
        /// </summary>
        protected void RenderItems(StiPanel destination, RectangleD rect, IStiElement element, IList<string> values, IList<StiCheckStyle> checks, IList<bool> expanders, bool allowOpacity, double scaleFactor)
        {
            var itemElement = element as IStiItemElement;
            bool allowSelect = itemElement.SelectionMode == StiItemSelectionMode.Multi;
            bool allowDeselect = itemElement.SelectionMode == StiItemSelectionMode.Single && element is StiListBoxElement && ((StiListBoxElement)element).SelectionType == StiListBoxSelectionType.Check;
            var drawCheckControl = allowSelect || allowDeselect;

            var isHorizontalOrientation = element is IStiListBoxElement && ((IStiListBoxElement)element).Orientation == StiItemOrientation.Horizontal;

            var filtersElement = element as IStiUserFilters;

            var baseFont1 = StiDashboardStyleHelper.GetFont(element);
            // The style font is scaled by scaleFactor, e.g. 10pt at scale 1.5 becomes 15pt;
            // without a style font, Arial 8 is used unscaled.
            baseFont1 = baseFont1 != null ? StiFontUtils.ChangeFontSize(baseFont1, baseFont1.Size * (float)scaleFactor) : new Font("Arial", 8);

            // A horizontal width of 0 means the items do not fit evenly, and the width is then
            // measured from the text below.
            var horItemWidth = isHorizontalOrientation ? GetHorizontalItemAutoWidth(itemElement, baseFont1, values, rect.Width, drawCheckControl) : rect.Width;
            var itemHeight = (isHorizontalOrientation ? rect.Height : StiElementConsts.ListBox.ItemHeight) * scaleFactor;

            var left = rect.X;
            var top = rect.Y;

            //Show All
            if (itemElement.ShowAllValue)
            {
                // Only the Show All text is measured here; the result stays in horItemWidth and is
                // reused for every value item.
                if (isHorizontalOrientation && horItemWidth == 0)
                {
                    horItemWidth = MeasureItemWidth(StiLocHelper.LocAll, baseFont1, drawCheckControl);
                }

                var itemRect = new RectangleD(left, top, horItemWidth, itemHeight);

                var checkStyle = allowDeselect ? StiCheckStyle.DotCircle : StiCheckStyle.CheckRectangle;
                // Once any filter exists, Show All is drawn unchecked for radio lists. For check
                // lists it shows an empty box if some filter is IsFalse, and otherwise a dot
                // marking a partial selection.
                if (filtersElement.UserFilters.Any())
                {
                    if (allowDeselect)
                    {
                        checkStyle = StiCheckStyle.NoneCircle;
                    }
                    else
                    {
                        checkStyle = filtersElement.UserFilters.Any(f => f.Condition == StiDataFilterCondition.IsFalse)
                            ? StiCheckStyle.NoneRectangle
                            : StiCheckStyle.DotRectangle;
                    }
                }
                // Show All gets a gray separator on its right in a row, or below it in a column.
                RenderItem(destination, itemRect, element, StiLocHelper.LocAll, checkStyle, isHorizontalOrientation ? StiBorderSides.Right : StiBorderSides.Bottom, allowSelect, allowDeselect, false, allowOpacity, scaleFactor);

                if (isHorizontalOrientation)
                {
                    left += horItemWidth + 1;
                }
                else
                {
                    top += itemHeight + 1;
                }
            }

            if (values != null) //Render Values
            {
                int paddingLeft = 0;
                int maxSelectedItems = ((element as IStiListBoxElement)?.MaxSelectedItems) ?? 0;

                // Caps the checked items at MaxSelectedItems by switching checked entries beyond
                // the cap to the unchecked style, in list order. E.g. a cap of 2 with three
                // checked items leaves the third unchecked. The caller's checks list is changed in
                // place.
                if (maxSelectedItems > 0 && checks != null)
                {
                    var selectValuesCount = 0;
                    var checkActiveStyle = allowDeselect ? StiCheckStyle.NoneCircle : StiCheckStyle.NoneRectangle;
                    var checkPassiveStyle = allowDeselect ? StiCheckStyle.DotCircle : StiCheckStyle.CheckRectangle;
                    for (int i = 0; i < checks.Count; i++)
                    {
                        if (checks[i] == checkPassiveStyle)
                        {
                            if (selectValuesCount < maxSelectedItems)
                            {
                                selectValuesCount++;
                            }
                            else
                            {
                                checks[i] = checkActiveStyle;
                            }
                        }
                    }
                }

                for (int index = 0; index < values.Count(); index++)
                {
                    // With no common width, only the first item reaching here is measured, and
                    // that width is kept for the items after it.
                    if (isHorizontalOrientation && horItemWidth == 0)
                    {
                        horItemWidth = MeasureItemWidth(values[index], baseFont1, drawCheckControl);
                    }
                    var itemRect = new RectangleD(left + paddingLeft, top, horItemWidth - paddingLeft, itemHeight);
                    var checkStyle = checks[index];
                    // A radio list with no filters and no Show All item shows its first value as
                    // selected.
                    if (allowDeselect && !filtersElement.UserFilters.Any() && !itemElement.ShowAllValue && index == 0)
                    {
                        checkStyle = StiCheckStyle.DotCircle;
                    }

                    RenderItem(destination, itemRect, element, values[index], checkStyle, StiBorderSides.None, allowSelect, allowDeselect,
                        expanders[index], allowOpacity, scaleFactor);

                    // Each expanded item indents all following items by one check box width.
                    if (expanders[index])
                    {
                        paddingLeft += StiElementConsts.ListBox.CheckBoxWidth;
                    }
                    if (isHorizontalOrientation)
                    {
                        left += horItemWidth + 1;
                    }
                    else
                    {
                        top += itemHeight + 1;
                    }
                    // Stops once the next position lies past the right edge in a row or past the
                    // bottom edge in a column; Render passes an unbounded height so whole vertical
                    // lists are kept.
                    if (isHorizontalOrientation && left >= rect.Right || !isHorizontalOrientation && top >= rect.Bottom) break;
                }
            }
        }

        /// <summary>
        /// Returns an equal share of the element width per item when the items fit side by side, or
        /// 0 when they do not. Text widths are summed until the total reaches elementWidth. i
        /// counts the measured items, and Show All adds one to the count but not to the total. E.g.
        /// width 300 with items measuring 60, 70 and 50 totals 180 over 3 items, so with Show All
        /// each gets 300 / 4 = 75. If the sum reaches 300, the result is 0.
        /// </summary>
        private double GetHorizontalItemAutoWidth(IStiItemElement itemElement, Font itemsFont, IList<string> values, double elementWidth, bool drawCheckControl)
        {
            double totalItemsWidth = 0;

            int i = 0;
            if (values != null)
            {
                for (; totalItemsWidth < elementWidth && i < values.Count; totalItemsWidth += MeasureItemWidth(values[i], itemsFont, drawCheckControl), i++)
                {
                }
            }
            if (itemElement.ShowAllValue)
            {
                double width = MeasureItemWidth(StiLocHelper.LocAll, itemsFont, drawCheckControl);
                i++;
            }
            // Zero is also returned when there are no items at all, which avoids dividing by zero.
            if (!(totalItemsWidth < elementWidth && i > 0))
            {
                return 0;
            }
            
            return elementWidth / i;
        }

        /// <summary>
        /// A 1x1 bitmap supplies a Graphics object for MeasureString. When a check control precedes
        /// the text, the check box width is added unscaled.
        /// </summary>
        private double MeasureItemWidth(string text, Font baseFont, bool drawCheckControl)
        {
            using (var bitmap = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    float width = g.MeasureString(text, baseFont).Width;
                    if (drawCheckControl)
                    {
                        width += StiElementConsts.ListBox.CheckBoxWidth;
                    }
                    return width;
                }
            }
        }

        /// <summary>
        /// Adds one item: an optional check control on the left, then a text box filling the rest
        /// of rect. The callers pass allowSelect and allowDeselect as drawCheckBox and
        /// drawRadioButton, and either one reserves the check column.
        /// </summary>
        protected virtual void RenderItem(StiPanel destination, RectangleD rect, IStiElement element, string value, StiCheckStyle checkStyle, 
            StiBorderSides lineSide, bool drawCheckBox, bool drawRadioButton, bool expandItem, bool allowOpacity, double scaleFactor)
        {
            if (drawCheckBox || drawRadioButton)
            {
                bool isHorizontalList =  element is IStiListBoxElement && ((IStiListBoxElement)element).Orientation == StiItemOrientation.Horizontal;
                RenderCheckControl(destination, rect, element, checkStyle, isHorizontalList ? StiBorderSides.None :  lineSide, drawRadioButton, allowOpacity, scaleFactor);
                // The text is shifted right and narrowed by the scaled check box width so it does
                // not overlap the control.
                rect.X += StiElementConsts.ListBox.CheckBoxWidth * scaleFactor;;
                rect.Width -= StiElementConsts.ListBox.CheckBoxWidth * scaleFactor;;
            }

            var foreColor = StiDashboardStyleHelper.GetForeColor(element, null, true, true);
            var backColor = StiDashboardStyleHelper.GetBackColor(element, null, allowOpacity);

            var baseFont = StiDashboardStyleHelper.GetFont(element);
            baseFont =  baseFont != null ? StiFontUtils.ChangeFontSize(baseFont, baseFont.Size * (float)scaleFactor) : new Font("Arial", 8);

            // The text is formatted through the element's control formatting, and the same
            // formatted string is used as the Excel value.
            value = Format(element as IStiControlElement, value);

            var components = destination.Components;

            var text = new StiText(rect)
            {
                Name = element.Name + "_Item",
                AllowHtmlTags = true,
                Margins = (drawCheckBox || drawRadioButton) ? new StiMargins(1, 0, 0, 0) : StiMargins.Empty,
                Border = lineSide != StiBorderSides.None
                    ? new StiBorder(lineSide, Color.Gray, 1, StiPenStyle.Solid) 
                    : new StiBorder(StiBorderSides.None, Color.Transparent, 0, StiPenStyle.None),
                Brush = new StiSolidBrush(backColor),
                ExcelDataValue = value,
                HorAlignment = StiTextHorAlignment.Left,
                VertAlignment = StiVertAlignment.Center,
                Text = value,
                TextBrush = new StiSolidBrush(foreColor),
                WordWrap = false,
                Font = baseFont
            };
            components.Add(text);
        }

        /// <summary>
        /// Draws the mark as a check box whose true style is the requested style. NoneRectangle and
        /// NoneCircle make the value false, which shows the false style: an empty circle for radio
        /// lists, an empty rectangle otherwise.
        /// </summary>
        private static void RenderCheckControl(StiPanel destination, RectangleD rect, IStiElement element, StiCheckStyle checkStyle,
            StiBorderSides lineSide, bool drawRadioButton, bool allowOpacity, double scaleFactor)
        {
            var foreColor = StiDashboardStyleHelper.GetForeColor(element, null, true, true);
            var backColor = StiDashboardStyleHelper.GetBackColor(element, null, allowOpacity);


            // Keeps the item's top and height but limits the width to the scaled check column.
            rect = new RectangleD(rect.X, rect.Y, StiElementConsts.ListBox.CheckBoxWidth * scaleFactor, rect.Height);

            var components = destination.Components;
            var checkBox = new StiCheckBox(rect)
            {
                Name = element.Name + "_ItemCheckBox",
                Border = lineSide != StiBorderSides.None ? new StiBorder(lineSide, Color.Gray, 1, StiPenStyle.Solid) : new StiBorder(StiBorderSides.None, Color.Transparent, 0, StiPenStyle.None),
                ContourColor = Color.Transparent,
                TextBrush = new StiSolidBrush(foreColor),
                Brush = new StiSolidBrush(backColor),
                CheckStyleForTrue = checkStyle,
                CheckStyleForFalse = drawRadioButton ? StiCheckStyle.NoneCircle : StiCheckStyle.NoneRectangle,
                CheckedValue = checkStyle != StiCheckStyle.NoneRectangle && checkStyle != StiCheckStyle.NoneCircle
            };
            components.Add(checkBox);
        }
    }
}
