/*
 * Paints a dashboard tree-view element into a WPF DrawingContext, either as a list of its
 * top-level values or as a no-result or error placeholder. PaintContent clears the element's error
 * entry, clips to the rounded bounds, loads the element's data and passes it to PaintTreeView.
 * PaintTreeView lays out rows of fixed height from the top down, with an optional "All" row first,
 * and stops once the rows no longer fit. PaintItem centres one row's text and indents it past the
 * checkbox glyph when the element uses checkbox selection.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using System;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiTreeViewElementWpfPainter : StiControlElementWpfPainter
    {
        /// <summary>
        /// Any exception thrown while loading or drawing is recorded against the element's key, and
        /// an error placeholder is painted in place of the tree.
        /// </summary>
        public override void PaintContent(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            var appCell = (IStiAppCell)element;

            // Clears any error left by an earlier paint, so only a failure in this pass remains in
            // the error stack.
            StiErrorStack.SetOk(appCell.GetKey());

            try
            {
                dc.PushClip(new RectangleGeometry(rect.ToRect()));

                // Returns the rectangle reduced for the corner radius. Everything below draws into
                // this rectangle, not the original.
                rect = ApplyCornerRadiusAndSetClip(dc, rect, element);

                // The data source depends on Page.AllowPage(): StiThumbnailDataHelper when it is
                // true, otherwise the element data cache with container request options.
                var dataTable = element.Page.AllowPage() ?
                    StiThumbnailDataHelper.Get(element) :
                    StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.Container);

                if (IsNoResult(element, dataTable))
                {
                    PaintNoResult(dc, rect, element);
                    return;
                }

                PaintTreeView(dc, rect.ToRectangleF(), element as StiTreeViewElement, dataTable);
            }
            catch (Exception ex)
            {
                StiErrorStack.SetError(appCell.GetKey(), ex.Message);
                PaintError(dc, rect.ToRectangleF(), element);
            }
        }

        private void PaintTreeView(DrawingContext dc, System.Drawing.RectangleF rect, StiTreeViewElement element, StiDataTable dataTable)
        {
            if (dataTable == null || dataTable.Rows.Count == 0)
                return;

            // scale is the row half-height: 15 pixels times the element zoom and the global scale.
            // At zoom 1 and scale factor 1, each row is 30 pixels tall and items are indented by
            // 15.
            float zoom = (float)StiElementScale.Factor(element);
            double scaleDouble = zoom * StiScale.Factor;
            float scale = (float)(scaleDouble * 15);
            System.Drawing.Color color = this.GetForeColor(element);
            System.Drawing.Font font = this.GetFont(element);

            // font2 carries the element zoom. PaintItem adds only the points-to-pixels factor when
            // it builds the text.
            using (System.Drawing.StringFormat sf = new System.Drawing.StringFormat())
            using (System.Drawing.Font font2 = font.ChangeFontSize(font.Size * zoom))
            {
                sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                sf.LineAlignment = System.Drawing.StringAlignment.Center;

                if (element.ShowAllValue)
                {
                    // In Common selection mode the "All" row is indented by scale, the same amount
                    // as the item rows.
                    var rectAll = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, scale * 2);
                    if (element.SelectionMode == StiItemSelectionMode.Common)
                    {
                        rectAll.X += scale;
                        rectAll.Width -= scale;
                    }

                    PaintItem(dc, rectAll, element, StiLocHelper.LocAll, font2, color, sf, (float)scaleDouble);
                    // The separator sits at 30 * scaleDouble. That equals scale * 2, so it lies on
                    // the bottom edge of the "All" row.
                    StiWpfDrawing.DrawLine(dc, this.GetSeparatorColor(element).ToWpfBrush(), rect.X, (float)(rect.Y + 30 * scaleDouble), rect.Right, (float)(rect.Y + 30 * scaleDouble));

                    // Moves the drawing area down one row. Once the remaining height goes
                    // negative, no further rows are drawn.
                    rect.Y += scale * 2;
                    rect.Height -= scale * 2;
                    if (rect.Height < 0)
                        return;
                }

                // Fetches the grouped top-level items. ShowBlanks decides whether blank keys take
                // part.
                var items = StiTreeViewHelper.FetchItems(dataTable, element.ShowBlanks, 10);
                if (items != null)
                {
                    foreach (var item in items)
                    {
                        // A null key is formatted as an empty string, so blank items still get a
                        // row.
                        string key = Format(element, (item.Key != null) ? item.Key : "");

                        var r = new System.Drawing.RectangleF(rect.X + scale, rect.Y, rect.Width - scale, scale * 2);
                        // drawExpanded is true only for items that have child items.
                        PaintItem(dc, r, element, key, font2, color, sf, (float)scaleDouble, drawExpanded: item.Items != null && item.Items.Count > 0);

                        rect.Y += scale * 2;
                        rect.Height -= scale * 2;
                        if (rect.Height < 0)
                            return;
                    }
                }
            }
        }

        private void PaintItem(DrawingContext dc, System.Drawing.RectangleF rect, IStiItemElement element, string text, System.Drawing.Font font, System.Drawing.Color color, System.Drawing.StringFormat sf, float scale, bool drawExpanded = false)
        {
            // The glyph size and gaps scale with the combined zoom. At scale 1 the glyph is 16
            // pixels wide and the text starts 24 pixels from the row's left edge.
            float glyphSize = 16 * scale;

            // Insets the text by 2*scale on each side and 1*scale from the top, and gives it a
            // fixed height of 30*scale.
            var textRect = new System.Drawing.RectangleF(rect.X + (2 * scale), rect.Y + scale, rect.Width - (4 * scale), 30 * scale);
            if (element.SelectionMode == StiItemSelectionMode.Checkbox)
            {
                textRect.X += glyphSize + 6 * scale;
                textRect.Width -= glyphSize + 6 * scale;
            }

            // font.Size is in points; 4/3 converts points to WPF device-independent pixels at 96
            // DPI.
            var formattedText = new FormattedText(
                text,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                font.ToTypeface(),
                font.Size * 4 / 3,
                color.ToWpfBrush(),
                StiScale.Factor)
            {
                Trimming = TextTrimming.CharacterEllipsis,
                TextAlignment = TextAlignment.Center
            };

            // The text is centred in textRect by hand, using the measured width and height of the
            // formatted text.
            dc.DrawText(
                formattedText,
                new System.Windows.Point(
                    textRect.X + (textRect.Width - formattedText.Width) / 2d,
                    textRect.Y + (textRect.Height - formattedText.Height) / 2d)
            );

            // The glyph color is resolved for every item but passed on only when drawExpanded is
            // set.
            var glyphColor = this.GetGlyphColor(element as IStiControlElement);

            if (drawExpanded)
                this.PaintExpandedState(dc, rect, scale, glyphColor);
        }

        private void PaintExpandedState(DrawingContext dc, System.Drawing.RectangleF rect, float scale, System.Drawing.Color glyphColor)
        {
        }
    }
}
