/*
 * Paints a combo box element in its closed state. PaintContent clips to the element, loads its
 * data synchronously, and either shows the no-result placeholder or calls PaintComboBox.
 * PaintComboBox builds a scaled font, a brush and a single-line, vertically centred format. It
 * then passes either the localized "All" entry or the first row's key and name to PaintItem,
 * followed by PaintButton. Failures are recorded in the error stack by element key and painted as
 * an error. The clip is popped in finally, which also runs on the early returns.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;
using RectangleF = System.Drawing.RectangleF;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiComboBoxElementWpfPainter : StiControlElementWpfPainter
    {
        #region Methods
        public override void PaintContent(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(((Base.IStiAppCell)element).GetKey());
            try
            {
                dc.PushClip(new RectangleGeometry { Rect = rect.ToRect() });

                var comboBoxElement = element as StiComboBoxElement;
                // A null table means data is not available, so the method returns and paints
                // nothing.
                var dataTable = StiElementDataCache.GetOrCreateWithProgress(comboBoxElement, StiDataRequestOption.ForcedAwait);
                if (dataTable == null) return;

                #region No Result
                if (IsNoResult(element, dataTable))
                {
                    PaintNoResult(dc, rect, comboBoxElement);
                    return;
                }
                #endregion

                PaintComboBox(dc, rect, comboBoxElement, dataTable);
            }
            catch (Exception e)
            {
                StiErrorStack.SetError(((Base.IStiAppCell)element).GetKey(), e.Message);
                PaintError(dc, rect.ToRectangleF(), element);
            }
            finally
            {
                dc.Pop();
            }
        }

        private static void PaintComboBox(DrawingContext dc, RectangleD rect, StiComboBoxElement element, StiDataTable dataTable)
        {
            // Null or empty data draws nothing, not even the drop-down button.
            if (dataTable == null || dataTable.Rows.Count == 0) return;

            // The font size is multiplied by the element scale, so a 10-point font at scale 1.5
            // becomes 15 points. The using blocks dispose the brush, format and font after
            // drawing.
            var scale = StiElementScale.Factor(element);
            var color = StiAppColorParser.GetForeColor(element, element.ForeColor, true);
            using (var brush = new System.Drawing.SolidBrush(color))
            {
                using (var sf = new System.Drawing.StringFormat())
                {
                    using (var font = element.Font.ChangeFontSize((float)(element.Font.Size * scale)))
                    {
                        sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                        // With the "All" option on, the localized "All" label is passed as both
                        // key and name, and the data rows are never read.
                        if (element.ShowAllValue)
                        {
                                                        PaintItem(dc, rect.ToRectangleF(), element, Helpers.StiLocHelper.LocAll, Helpers.StiLocHelper.LocAll, font, brush, sf);
                            PaintButton(dc, rect.ToRectangleF(), (float)scale);
                            return;
                        }

                        // Meter positions are found by meter type, with -1 meaning absent. Only
                        // the first row is used. If both name and key are null or missing, nothing
                        // is drawn.
                        var nameMeterIndex = GetNameMeterIndex(dataTable);
                        var keyMeterIndex = GetKeyMeterIndex(dataTable);
                        var row = dataTable.Rows.FirstOrDefault();
                        if (row == null) return;
                        var name = nameMeterIndex != -1 ? row[nameMeterIndex] : null;
                        var key = keyMeterIndex != -1 ? row[keyMeterIndex] : null;
                        if (name == null && key == null) return;
                        var textRect = rect;
                        textRect.Width -= 20 * scale;

                                                PaintItem(dc, rect.ToRectangleF(), element, key, name, font, brush, sf);
                        PaintButton(dc, rect.ToRectangleF(), (float)scale);
                    }
                }
            }
        }

                internal static void PaintItem(DrawingContext dc, RectangleF rect, IStiItemElement element, object key, object name, Font font, System.Drawing.SolidBrush brush, System.Drawing.StringFormat sf)
        {
                    }

        private static void PaintButton(DrawingContext dc, RectangleF rect, float scale)
        {
                    }

        /// <summary>
        /// DateTime values are shown as a short date unless the element's format is a date, time or
        /// custom format. Every other value goes through the element's text format.
        /// </summary>
        private static string Format(IStiComboBoxElement element, object value)
        {
            IStiTextFormat textFormat = element;
            if (value is DateTime
                && !(textFormat.TextFormat is StiDateFormatService)
                && !(textFormat.TextFormat is StiTimeFormatService)
                && !(element.TextFormat is StiCustomFormatService))
            {
                return ((DateTime)value).ToShortDateString();
            }

            return textFormat.TextFormat.Format(value);
        }

        /// <summary>
        /// Returns the list index of the first name meter, or -1 for a null table or when no such
        /// meter exists. GetKeyMeterIndex does the same for key meters.
        /// </summary>
        private static int GetNameMeterIndex(StiDataTable table)
        {
            if (table == null) return -1;
            var value = table.Meters.FirstOrDefault(f => f is StiNameComboBoxMeter);
            if (value == null) return -1;
            return table.Meters.IndexOf(value);
        }

        private static int GetKeyMeterIndex(StiDataTable table)
        {
            if (table == null) return -1;
            var value = table.Meters.FirstOrDefault(f => f is StiKeyComboBoxMeter);
            if (value == null) return -1;
            return table.Meters.IndexOf(value);
        }

        /// <summary>
        /// Overridden with an empty body, so combo boxes draw no check-box title.
        /// </summary>
        public override void PaintCheckBoxTitle(DrawingContext dc, RectangleD rect, IStiElement element)
        {
        }
        #endregion
    }
}
