using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// Paints the closed date picker: the date (or the two ends of the range) that its filter sets, its
    /// default filter where the user set none, followed by the drop-down button.
    /// </summary>
    public class StiDatePickerElementGdiPainter : StiControlElementGdiPainter
    {
        #region Methods
        /// <summary>
        /// The text of the filter that the date picker sets: its date, or "from - to" for a range.
        /// </summary>
        public static string GetText(StiDatePickerElement element)
        {
            var filters = element?.UserFilters;
            if (filters == null || filters.Count == 0)
                filters = element == null ? null : StiDatePickerHelper.FetchDefaultUserFilters(element);

            var filter = filters?.FirstOrDefault(f => f != null);
            if (filter == null)
                return string.Empty;

            return filter.Condition == StiDataFilterCondition.Between ? $"{filter.Value} - {filter.Value2}" : filter.Value;
        }

        public override void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
            StiErrorStack.SetOk(element.GetKey());
            var state = g.Save();
            try
            {
                g.SetClip(rect.ToRectangleF());
                rect = ApplyCornerRadiusAndSetClip(g, rect, element);

                var rectF = rect.ToRectangleF();
                var scale = (float)StiElementScale.Factor(element);
                var buttonSize = Math.Min(rectF.Height, 24 * scale);

                var font = GetFont(element);
                using (var f = StiFontUtils.ChangeFontSize(font, font.Size * scale))
                using (var brush = new SolidBrush(GetForeColor(element)))
                using (var sf = new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap, Trimming = StringTrimming.EllipsisCharacter })
                {
                    var textRect = new RectangleF(rectF.X + 4 * scale, rectF.Y, rectF.Width - buttonSize - 4 * scale, rectF.Height);
                    g.DrawString(GetText(element as StiDatePickerElement), f, brush, textRect, sf);
                }

                PaintButton(g, rectF, element, scale, true);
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
        #endregion
    }
}
