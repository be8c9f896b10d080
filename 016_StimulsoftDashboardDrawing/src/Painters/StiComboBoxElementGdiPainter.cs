/*
 * Paints combo box dashboard elements in their closed state: the shown caption plus the drop-down
 * button. PaintContent clips, gets data from thumbnails or the element data cache, and calls
 * PaintComboBox unless the no-result check applies; an exception is recorded and drawn as an
 * error. PaintComboBox shows an "all" caption, a semicolon-separated initial value, or the row
 * that matches the initial value. It finds the name and key columns by the type of their meter.
 * PaintItem formats and draws one caption and, in multiple-selection mode, fills a background
 * sized to the text.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Visuals;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

using System;
using System.Linq;
using Color = System.Drawing.Color;
using RectangleF = System.Drawing.RectangleF;
using StringAlignment = System.Drawing.StringAlignment;
using StringFormatFlags = System.Drawing.StringFormatFlags;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiComboBoxElementGdiPainter : StiControlElementGdiPainter
    {
        public override void PaintContent(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());
            GraphicsState state = g.Save();
            try
            {
                g.SetClip(rect.ToRectangleF());
                rect = ApplyCornerRadiusAndSetClip(g, rect, element);

                var dataTable = StiDbsThumbnaiModelHelper.AllowPage(element.Page) ?
                    StiThumbnailDataHelper.Get(element) : 
                    StiElementDataCache.GetOrCreateWithProgress(element);

                if (IsNoResult(element, dataTable))
                    PaintNoResult(g, rect, element);
                else
                    PaintComboBox(g, rect, element as StiComboBoxElement, dataTable);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(element.GetKey(), e.Message);
                PaintError(g, rect.ToRectangleF(), element);
            }
            finally
            {
                g.Restore(state);
            }
        }

        private void PaintComboBox(System.Drawing.Graphics g, RectangleD rect, StiComboBoxElement element, StiDataTable dataTable)
        {
            // With no rows, nothing is drawn, not even the drop-down button.
            if (dataTable == null || dataTable.Rows.Count == 0) return;

            var scale = (float)StiElementScale.Factor(element);
            // wScale combines the element scale with the global StiScale.Factor and sizes the
            // pixel offsets and the button area.
            double wScale = scale * StiScale.Factor;

            var font = GetFont(element);
            int nameMeterindex = GetNameMeterIndex(dataTable);
            int keyMeterindex = GetKeyMeterIndex(dataTable);

            // iitialValue is true only when an initial value is set and a key column exists; in
            // that case the "all" caption is not shown.
            var iitialValue = !string.IsNullOrEmpty(element.InitialValue) && keyMeterindex != -1;

            using (var sf = new StringFormat())
            {
                // The resized font f is disposed at the end of this block.
                using (var f = StiFontUtils.ChangeFontSize(font, (float)(font.Size * scale)))
                {
                    sf.FormatFlags = StringFormatFlags.NoWrap;
                    sf.LineAlignment = StringAlignment.Center;

                    if (element.ShowAllValue && !iitialValue)
                    {
                        Color foreColor, backColor;
                        // In multiple mode the "all" caption uses the selected colors and is
                        // centered.
                        if (element.SelectionMode == StiItemSelectionMode.Multiple)
                        {
                            foreColor = GetSelectedForeColor(element);
                            backColor = GetSelectedBackColor(element);
                            sf.Alignment = StringAlignment.Center;
                        }
                        else
                        {
                            foreColor = GetForeColor(element);
                            backColor = GetBackColor(element);
                        }

                        var allStr = StiLocHelper.LocAll;
                        // A positive MaxSelectedItems below the row count replaces "all" with the
                        // localized N-selected text. Example: a cap of 3 with 10 rows formats that
                        // text with 3; a cap of 0 keeps "all".
                        if (element.MaxSelectedItems > 0 && element.MaxSelectedItems < dataTable.Rows.Count)
                            allStr = string.Format(Base.Localization.Loc.Get("Dashboard", "NSelected"), element.MaxSelectedItems);

                        PaintItem(g, rect.ToRectangleF(), element, allStr, allStr, f, foreColor, backColor, sf, (float)wScale);
                    }
                    else
                    {
                        var foreColor = GetForeColor(element);

                        var newRect = rect.ToRectangleF();
                        // Reserves 20 scaled units on the right for the drop-down button; with
                        // wScale 1.5 that is 30.
                        newRect.Width -= 20 * (float)wScale;

                        // A semicolon-separated initial value is drawn as given, with no row
                        // lookup.
                        if (element.InitialValue != null && element.InitialValue.Contains(";")) 
                            PaintItem(g, newRect, element.InitialValue, element, font, foreColor, Color.Transparent, sf, (float)wScale);
                        else
                        {
                            var row = GetRow(element, dataTable, keyMeterindex);
                            // If no row matches the initial value, the method returns before the
                            // drop-down button is drawn.
                            if (row == null) return;

                            var name = nameMeterindex != -1 ? row[nameMeterindex] : null;
                            var key = keyMeterindex != -1 ? row[keyMeterindex] : null;

                            if (name == null && key == null) return;

                            PaintItem(g, newRect, element, key, name, f, foreColor, Color.Transparent, sf, (float)wScale);
                        }
                    }

                    // The button is drawn last, over the full rectangle, so it sits on top of the
                    // caption.
                    PaintButton(g, rect.ToRectangleF(), element, (float)wScale, true);
                }
            }
        }

        /// <summary>
        /// Returns the first row when there is no initial value or no key column. Otherwise it
        /// returns the first row whose key, as a string, equals InitialValue, or null if none does.
        /// </summary>
        private static object[] GetRow(StiComboBoxElement element, StiDataTable dataTable, int keyIndex)
        {
            if (string.IsNullOrEmpty(element.InitialValue) || keyIndex == -1)
                return dataTable.Rows.FirstOrDefault();

            return dataTable.Rows.FirstOrDefault(r => r[keyIndex]?.ToString() == element.InitialValue);
        }

        private void PaintItem(System.Drawing.Graphics g, RectangleF rect, IStiItemElement element, 
            object key, object name, Font font, Color foreColor, Color backColor, StringFormat sf, float scale)
        {
            // The name is preferred; the key is used only when the name is null.
            var str = Format(element as IStiControlElement, name ?? key);

            PaintItem(g, rect, str, element, font, foreColor, backColor, sf, scale);
        }

        private static void PaintItem(System.Drawing.Graphics g, RectangleF rect, string str,
            IStiItemElement element, Font font, Color foreColor, Color backColor, StringFormat sf, float scale)
        {
            // 2px and 1px are added to align with the design area and to coincide in preview
            var itemRect = new RectangleF(rect.X + 2 * scale, rect.Y + 1 * scale, rect.Width - 4 * scale, rect.Height);

            // The item rectangle is computed first, but an empty or whitespace caption draws
            // nothing.
            if (string.IsNullOrWhiteSpace(str)) return;

            if (element.SelectionMode == StiItemSelectionMode.Multiple)
            {
                // In multiple mode the highlight is as wide as the measured text plus 2 scaled
                // units, not the whole rectangle.
                var width = System.Windows.Forms.TextRenderer.MeasureText(str, font).Width;

                itemRect.Width = width + 2 * scale;
                StiDrawing.FillRectangle(g, backColor, itemRect);
            }

            StiDrawing.DrawString(g, str, font, foreColor, itemRect, sf);
        }

        /// <summary>
        /// Returns the index of the first name meter, or -1 when the table is null or has no such
        /// meter.
        /// </summary>
        private static int GetNameMeterIndex(StiDataTable table)
        {
            if (table == null) return -1;

            var meter = table.Meters.FirstOrDefault(f => f is StiNameComboBoxMeter);
            if (meter == null) return -1;

            return table.Meters.IndexOf(meter);
        }

        /// <summary>
        /// Same lookup as the name index, but for the key meter.
        /// </summary>
        private static int GetKeyMeterIndex(StiDataTable table)
        {
            if (table == null) return -1;

            var meter = table.Meters.FirstOrDefault(f => f is StiKeyComboBoxMeter);
            if (meter == null) return -1;

            return table.Meters.IndexOf(meter);
        }
    }
}
