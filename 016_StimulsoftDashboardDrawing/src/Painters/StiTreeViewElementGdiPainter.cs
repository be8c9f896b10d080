/*
 * Draws the expanded tree-view control as a vertical list of rows. PaintContent resets the error
 * state, saves graphics and clips, picks thumbnail or cached data, and paints either the no-result
 * state or the tree. On an exception it records the message and paints an error, and it restores
 * the graphics in finally. PaintTreeView lays out an optional All row with a separator, then
 * top-level items from StiTreeViewHelper.FetchItems, each one row tall, and stops once the
 * remaining height goes negative. PaintItem draws each row's text, adds a checked box in Single
 * selection mode, and has PaintExpandedState draw a right-pointing triangle for rows with
 * children.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Painters;
using System;
using System.Drawing;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiTreeViewElementGdiPainter : StiControlElementGdiPainter
    {
        #region methods.override
        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());

            var gs = g.Save();
            try
            {
                g.SetClip(rect.ToRectangleF());
                rect = StiElementGdiPainter.ApplyCornerRadiusAndSetClip(g, rect, element);
                
                var dataTable = StiDbsThumbnaiModelHelper.AllowPage(element.Page) 
                    ? StiThumbnailDataHelper.Get(element)
                    : StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.All);

                if (IsNoResult(element, dataTable)) 
                { 
                    PaintNoResult(g, rect, element); 
                    return; 
                }

                PaintTreeView(g, rect.ToRectangleF(), element as StiTreeViewElement, dataTable);
            }
            catch (Exception error)
            {
                StiErrorStack.SetError(element.GetKey(), error.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                // Restoring in finally drops the clip on every exit path.
                g.Restore(gs);
            }
        }
        #endregion

        #region methods
        private void PaintTreeView(Graphics g, RectangleF rect, StiTreeViewElement element, StiDataTable dataTable)
        {
            if (dataTable == null || dataTable.Rows.Count == 0)
                return;

            var realScaleElement = (float)StiElementScale.Factor(element);
            var scale = realScaleElement * StiScale.Factor;
            // A row is itemHeight * 2 tall, which is 30 units at scale 1; itemHeight also serves
            // as the left indent of item rows. At scale 2, itemHeight is 30 and rows are 60 tall.
            var itemHeight = (float)(scale * 15);

            var glyphColor = GetForeColor(element);
            var font = GetFont(element) as Font;

            using (var sf = new System.Drawing.StringFormat())
            using (var newFont = StiFontUtils.ChangeFontSize(font, font.Size * realScaleElement))
            {
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.LineAlignment = StringAlignment.Center;

                if (element.ShowAllValue)
                {
                    var itemRect = new RectangleF(rect.X, rect.Y, rect.Width, itemHeight * 2);
                    // In Single mode the "All" row gets the same one-itemHeight indent as the item
                    // rows; otherwise it starts at the left edge.
                    if (element.SelectionMode == StiItemSelectionMode.Single)
                    {
                        itemRect.X += itemHeight;
                        itemRect.Width -= itemHeight;
                    }

                    this.PaintItem(g, itemRect, element, StiLocHelper.LocAll, newFont, glyphColor, sf, (float)scale);

                    // The separator sits at 30 * scale, which equals itemHeight * 2, the bottom
                    // edge of the All row.
                    StiDrawing.DrawLine(g, GetSeparatorColor(element), rect.X, (float)(rect.Y + 30 * scale), rect.Right, (float)(rect.Y + 30 * scale));

                    // Shrinking rect moves the drawing position down, so the item rows start below
                    // the All row.
                    rect.Y += itemHeight * 2;
                    rect.Height -= itemHeight * 2;

                    // The check comes after painting, so a row that only partly fits is still
                    // drawn and cut off by the clip set in PaintContent.
                    if (rect.Height < 0) 
                        return;
                }

                // The loop paints only as many of the fetched items as fit in the height.
                var items = StiTreeViewHelper.FetchItems(dataTable, element.ShowBlanks, 10, true);
                if (items == null)
                    return;

                foreach (var item in items)
                {
                    // A null key is formatted as an empty string, so the row is still painted.
                    var value = this.Format(element, item.Key != null ? item.Key : "");

                    var itemRect = new RectangleF(rect.X + itemHeight, rect.Y, rect.Width - itemHeight, itemHeight * 2);
                    // The expand arrow is requested only for items with at least one child.
                    this.PaintItem(g, itemRect, element, value, newFont, glyphColor, sf, (float)scale, item.Items != null && item.Items.Count > 0);

                    rect.Y += itemHeight * 2;
                    rect.Height -= itemHeight * 2;

                    if (rect.Height < 0) 
                        return;
                }
            }
        }

        private void PaintItem(Graphics g, RectangleF rect, IStiItemElement element, string text, Font font, Color color, StringFormat sf, float scale, bool drawExpanded = false)
        {
            // The glyph is 16 units scaled. The text box starts 2 * scale in and is 30 * scale
            // tall, matching the row height set by PaintTreeView.
            var glyphSize = 16f * scale;

            var textRect = new RectangleF(rect.X + 2f * scale, rect.Y + scale * 1, rect.Width - 4 * scale, 30 * scale);
            // In Single mode the text moves right by the glyph size plus a 6 * scale gap (22 units
            // at scale 1), leaving room for the checkbox at 4 * scale.
            if (element.SelectionMode == StiItemSelectionMode.Single)
            {
                textRect.X += glyphSize + 6 * scale;
                textRect.Width -= glyphSize + 6 * scale;
            }

            StiDrawing.DrawString(g, text, font, color, textRect, sf);

            var glyphColor = GetGlyphColor(element as IStiControlElement);
            if (element.SelectionMode == StiItemSelectionMode.Single)
            {
                // The checkbox is centred vertically in the 30 * scale row: at scale 1 its top is
                // (30 - 16) / 2 = 7 units down.
                var glyphRect = new RectangleD(rect.X + 4f * scale, rect.Y + (30 * scale - glyphSize) / 2, glyphSize, glyphSize);
                // The box is always drawn in the checked state.
                StiCheckPainter.PaintCheckBox(g, glyphRect, StiCheckState.Checked, glyphColor, false, scale);
            }

            if (drawExpanded)
            {
                this.PaintExpandedState(g, rect, scale, glyphColor);
            }
        }

        private void PaintExpandedState(Graphics g, RectangleF rect, float scale, Color glyphColor)
        {
            // The glyph size comes from GetCheckSize rather than from the scale argument. The
            // glyph is placed left of rect.X by its own size plus StiScale.I2, inside the indent
            // that PaintTreeView leaves before each item row.
            var glyphSize = StiCheckPainter.GetCheckSize();

            var glyphRect = new RectangleF(
                rect.X - glyphSize - Stimulsoft.Base.StiScale.I2,
                rect.Y + (rect.Height - glyphSize) / 2,
                glyphSize,
                glyphSize);

            var xCenter = glyphRect.X + glyphRect.Width / 2;
            var yCenter = glyphRect.Y + glyphRect.Height / 2;

            using (var gpLine = new GraphicsPath())
            using (var brush = new SolidBrush(glyphColor))
            {
                // The triangle points right, with half-width w and half-height h. At scale 1 its
                // points are (xCenter-2, yCenter-4), (xCenter+2, yCenter) and (xCenter-2,
                // yCenter+4), so it is 4 units wide and 8 tall.
                float w = scale * 2;
                float h = scale * 4;
                gpLine.AddPolygon(new PointF[]
                {
                    new PointF(xCenter - w, yCenter - h),
                    new PointF(xCenter + w, yCenter),
                    new PointF(xCenter - w, yCenter + h),
                });

                // The smoothing mode is saved and put back, so anti-aliasing applies only to this
                // triangle.
                var smoothingMode = g.SmoothingMode;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillPath(brush, gpLine);
                g.SmoothingMode = smoothingMode;
            }
        }
        #endregion
    }
}
