/*
 * Paints a dashboard date picker element onto a WPF DrawingContext. PaintContent clips to the
 * element bounds and loads its data, using thumbnail data when the page qualifies and cached
 * element data otherwise. It then draws a no-result placeholder, the picker as text plus a button,
 * or hands slider mode to a separate painter. The picker text comes from GetDateTimeString, which
 * checks a variable bound through the value expression first, then the selection mode, and
 * otherwise falls back to the default value. Exceptions are recorded under the element key and an
 * error image is painted in place of the content.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiDatePickerElementWpfPainter : StiControlElementWpfPainter
    {
        #region Methods.override
        public override void PaintContent(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            // Resets the error state for this element's key, so that only a failure in this paint
            // pass leaves an error recorded.
            StiErrorStack.SetOk(element.GetKey());

            try
            {
                var clipGeom = new RectangleGeometry(new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
                // The finally block pops this clip, so it is balanced on the early no-result
                // return and after a caught exception too.
                dc.PushClip(clipGeom);

                rect = ApplyCornerRadiusAndSetClip(dc, rect, element);

                // Thumbnail pages use the lighter thumbnail data source; every other page requests
                // all data through the element cache, with progress reporting.
                var dataTable = StiDbsThumbnaiModelHelper.AllowPage(element.Page) ? StiThumbnailDataHelper.Get(element) : StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.All);
                if (IsNoResult(element, dataTable))
                {
                    PaintNoResult(dc, rect, element);
                    return;
                }

                var picker = element as StiDatePickerElement;
                if (picker.ViewMode == StiDateViewMode.Picker)
                    PaintDatePicker(dc, rect, picker, dataTable);
                else
                    new StiSliderDatePickerElementWpfPainter(picker).PaintSlider(dc, rect);
            }
            catch (Exception ex)
            {
                StiErrorStack.SetError(element.GetKey(), ex.Message);
                // The error is drawn into the rect as adjusted by the corner radius, if that step
                // has already run.
                PaintError(dc, rect.ToRectangleF(), element);
            }
            finally
            {
                dc.Pop();
            }
        }
        #endregion

        #region Method.Paint
        private void PaintDatePicker(DrawingContext dc, RectangleD rect, StiDatePickerElement element, StiDataTable dataTable)
        {
            // The element scale sizes the font, while dpiScale adds the global scale factor and
            // drives the text padding in PaintItem.
            float scale = (float)StiElementScale.Factor(element);
            double dpiScale = scale * StiScale.Factor;
            var foreBrush = GetForeColor(element).ToWpfBrush();
            var font = GetFont(element);

            using (var format = new StringFormat())
            {
                using (var dateFont = StiFontUtils.ChangeFontSize(font, font.Size * scale))
                {
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.LineAlignment = StringAlignment.Center;

                    string dateText = GetDateTimeString(element, dataTable);
                    PaintItem(dc, rect.ToRectangleF(), dateText, dateFont, foreBrush, (float)dpiScale);
                    PaintButton(dc, rect.ToRectangleF(), element, (float)dpiScale);
                }
            }
        }

        private string GetDateTimeString(StiDatePickerElement element, StiDataTable dataTable)
        {
            object current = StiDatePickerHelper.GetDefaultValue(element);

            // A variable bound through the value expression takes priority over the selection
            // mode.
            if (StiVariableExpressionHelper.IsVariableSpecifiedAsExpression(element, element?.ValueMeter?.Expression))
            {
                var variable = StiDatePickerHelper.GetVariableSpecifiedAsValue(element) as StiVariable;

                // A range variable whose initial range comes from the preset selection shows that
                // computed span rather than the default value.
                if (Stimulsoft.Report.Range.IsRangeType(variable?.Type) && element.InitialRangeSelectionSource == StiInitialDateRangeSelectionSource.InitialRangeSelection)
                {
                    StiDatePickerHelper.CalculateRangeFromInitial(element.InitialRangeSelection, out DateTime from, out DateTime to);
                    return GetRangeVariableString(element, new DateTimeRange(from, to));
                }

                // A default value that is already a range prints both ends; any other value is
                // formatted as a single date.
                return current is DateTimeRange ? GetRangeVariableString(element, current) : Format(element, current);
            }

            if (element.SelectionMode == StiDateSelectionMode.AutomaticRange)
                return GetAutoRangeColumnString(element, dataTable);

            if (element.SelectionMode == StiDateSelectionMode.Range)
                return GetRangeColumnString(element);

            return Format(element, current);
        }

        private string GetRangeVariableString(StiDatePickerElement element, object current)
        {
            var range = current as DateTimeRange;
            // Each end is formatted separately and joined with " - ", the same separator used by
            // the column-based range strings.
            return Format(element, range.FromObject) + " - " + Format(element, range.ToObject);
        }

        private string GetAutoRangeColumnString(StiDatePickerElement element, StiDataTable dataTable)
        {
            // Only the first column is read, and any non-DateTime cell such as null or text is
            // dropped; with no data or no dates the picker shows empty text.
            var col = dataTable?.Rows.Select(r => r[0]).Where(d => d is DateTime);
            if (col == null || !col.Any()) return string.Empty;

            // The earliest and latest dates become the two ends: for a column holding three dates
            // and one string, the string is ignored and the other two dates are the extremes of
            // the three.
            DateTime from = col.Where(d => d is DateTime).Cast<DateTime>().Min();
            DateTime to = col.Where(d => d is DateTime).Cast<DateTime>().Max();
            return Format(element, from) + " - " + Format(element, to);
        }

        private string GetRangeColumnString(StiDatePickerElement element)
        {
            // Range mode ignores the data and shows the span given by the element's initial range
            // selection.
            StiDatePickerHelper.CalculateRangeFromInitial(element.InitialRangeSelection, out DateTime from, out DateTime to);
            return Format(element, from) + " - " + Format(element, to);
        }

        private void PaintItem(DrawingContext dc, RectangleF rect, string str, Font font, System.Windows.Media.Brush color, float scale)
        {
            // Insets the text by 2 * scale on each side and shifts it down by scale, keeping the
            // full height; with scale 1.5 and a rect at x 10 that is 100 wide, the text starts at
            // x 13 and is 94 wide.
            var textRect = new RectangleF(rect.X + 2 * scale, rect.Y + scale, rect.Width - 4 * scale, rect.Height);
            StiTextHelper.DrawText(dc, str, textRect.ToRect(), font, color, StiTextHorAlignment.Left, StiVertAlignment.Center);
        }
        #endregion
    }
}
