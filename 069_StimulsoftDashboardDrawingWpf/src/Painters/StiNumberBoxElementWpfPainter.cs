/*
 * Draws a number box dashboard element into a WPF drawing context, either as formatted text or,
 * for other view modes, through a separate slider painter. PaintContent clips to the element
 * bounds and fetches thumbnail or cached data. It falls back to a no-result picture when there is
 * nothing to show, and otherwise hands off to PaintNumberBox. PaintNumberBox scales the font and
 * paddings, then draws a single value or a from/to pair split by a separator line, adding two
 * half-height buttons in range selection mode. Any exception during painting is recorded against
 * the element key and replaced by an error picture.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Events;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SWM = System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiNumberBoxElementWpfPainter : StiControlElementWpfPainter
    {
        #region Methods.Paint
        public override void PaintContent(SWM.DrawingContext dc, RectangleD rect, IStiElement element)
        {
            // Clears any error recorded for this element by an earlier paint, so a successful
            // repaint does not keep showing a stale error.
            StiErrorStack.SetOk(element.GetKey());

            // Everything below is clipped to the element bounds; the matching Pop sits in the
            // finally block, so the clip is removed even on an early return or an exception.
            var clip = new SWM.RectangleGeometry(new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
            dc.PushClip(clip);

            try
            {
                rect = ApplyCornerRadiusAndSetClip(dc, rect, element);

                // Pages that allow thumbnails use thumbnail data; otherwise the full data set
                // comes from the element cache, which may show progress while it loads.
                StiDataTable dataTable = StiDbsThumbnaiModelHelper.AllowPage(element.Page)
                    ? Helpers.StiThumbnailDataHelper.Get(element)
                    : StiElementDataCache.GetOrCreateWithProgress(element, StiDataRequestOption.All);

                if (IsNoResult(element, dataTable))
                {
                    this.PaintNoResult(dc, rect, element);
                    return;
                }

                var numberBoxElement = element as StiNumberBoxElement;
                // Only the NumberBox view mode draws text here; every other view mode is painted
                // by the slider painter, which does not receive the data table.
                if (numberBoxElement.ViewMode == StiNumberViewMode.NumberBox)
                {
                    this.PaintNumberBox(dc, rect, numberBoxElement, dataTable);
                }
                else
                {
                    new StiSliderNumberBoxElementWpfPainter(numberBoxElement).PaintSlider(dc, rect);
                }

            }
            catch (Exception e)
            {
                // The message is stored under the element key, and the error picture is drawn
                // inside the same clip.
                StiErrorStack.SetError(element.GetKey(), e.Message);
                this.PaintError(dc, rect.ToRectangleF(), element);
            }
            finally
            {
                dc.Pop();
            }
        }
        #endregion

        #region Methods
        protected virtual void PaintNumberBox(SWM.DrawingContext dc, RectangleD rect, StiNumberBoxElement element, StiDataTable dataTable)
        {
            // The element scale alone sizes the font, while scaleFactor (element scale times
            // global scale) sizes paddings and lines; e.g. scales of 1.5 and 2 turn a 10pt font
            // into 15pt and give a 3-unit top inset.
            float scale = (float)StiElementScale.Factor(element);
            var scaleFactor = scale * StiScale.Factor;
            SWM.SolidColorBrush brush = GetForeColor(element).ToWpfBrush();
            System.Drawing.Font font = GetFont(element);

            using (StringFormat stringFormat = new StringFormat())
            using (Font singleFont = Stimulsoft.Base.Drawing.StiFontUtils.ChangeFontSize(font, font.Size * scale))
            {
                // Text stays on one line and is cut with an ellipsis instead of wrapping onto a
                // second line.
                stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                stringFormat.LineAlignment = StringAlignment.Center;

                object value = StiNumberBoxHelper.GetInitialValue(element);
                // A range is drawn as two halves; a plain decimal fills the whole rect; any other
                // value draws no text.
                if (value is DecimalRange range)
                {
                    // For a 200-wide rect at X 0, the from half spans 0..100 and the to half spans
                    // 100..200.
                    RectangleD fromRect = new RectangleD(rect.X, rect.Y, rect.Width / 2, rect.Height);
                    RectangleD toRect = new RectangleD(fromRect.Right, rect.Y, rect.Width / 2, rect.Height);
                    // Text is inset 2*scaleFactor on the left and scaleFactor on top, and its
                    // width shrinks by 4*scaleFactor, clamped at zero so narrow elements never get
                    // a negative width.
                    var fromTextRect = new System.Windows.Rect(
                        fromRect.X + 2 * scaleFactor,
                        fromRect.Y + scaleFactor,
                        Math.Max(0, fromRect.Width - 4 * scaleFactor),
                        fromRect.Height);

                    if (element.HorAlignment == StiHorAlignment.Left)
                        stringFormat.Alignment = StringAlignment.Near;
                    else if (element.HorAlignment == StiHorAlignment.Right)
                        stringFormat.Alignment = StringAlignment.Far;
                    else
                        stringFormat.Alignment = StringAlignment.Center;

                    StiTextHelper.DrawText(
                        dc,
                        FormatValue(element, range.From),
                        fromTextRect,
                        singleFont,
                        brush,
                        stringFormat,
                        0);

                    var toTextRect = new System.Windows.Rect(
                        toRect.X + 2 * scaleFactor,
                        toRect.Y + scaleFactor,
                        Math.Max(0, toRect.Width - 4 * scaleFactor),
                        toRect.Height);

                    if (element.HorAlignment == StiHorAlignment.Left)
                        stringFormat.Alignment = StringAlignment.Near;
                    else if (element.HorAlignment == StiHorAlignment.Right)
                        stringFormat.Alignment = StringAlignment.Far;
                    else
                        stringFormat.Alignment = StringAlignment.Center;

                    StiTextHelper.DrawText(
                        dc,
                        FormatValue(element, range.To),
                        toTextRect,
                        singleFont,
                        brush,
                        stringFormat,
                        0);

                    // The separator is a vertical line at the horizontal center, inset
                    // 6*scaleFactor from top and bottom, drawn with a pen as wide as scaleFactor.
                    var sepColor = GetSeparatorColor(element).ToWpfColor();
                    var sepPen = new SWM.Pen(new SWM.SolidColorBrush(sepColor), scaleFactor);
                    dc.DrawLine(sepPen,
                        new System.Windows.Point(rect.X + rect.Width / 2, rect.Y + 6 * scaleFactor),
                        new System.Windows.Point(rect.X + rect.Width / 2, rect.Bottom - 6 * scaleFactor));
                }
                else if (value is decimal itemValue)
                {
                    PaintItem(
                        dc, 
                        rect.ToRectangleF(),
                        element,
                        FormatValue(element, itemValue),
                        singleFont,
                        brush,
                        stringFormat,
                        (float)scaleFactor);
                }

                // In range selection mode, two full-width buttons are painted over the top and
                // bottom halves after the text, so they are drawn above it.
                if (element.SelectionMode == StiNumberSelectionMode.Range)
                {
                    RectangleD topButtonRect = new RectangleD(
                        rect.X,
                        rect.Y,
                        rect.Width,
                        rect.Height / 2);

                    RectangleD bottomButtonRect = new RectangleD(
                        rect.X,
                        rect.Y + rect.Height / 2,
                        rect.Width,
                        rect.Height / 2);

                    PaintButton(
                        dc,
                        topButtonRect.ToRectangleF(),
                        element,
                        (float)scaleFactor);

                    PaintButton(
                        dc,
                        bottomButtonRect.ToRectangleF(),
                        element,
                        (float)scaleFactor);
                }
            }
        }

        internal static string FormatValue(StiNumberBoxElement element, decimal value)
        {
            // Delegates to the element's own text format, so range ends and single values share
            // one formatting rule.
            return element.TextFormat.Format(value);
        }

        private void PaintItem(
            SWM.DrawingContext dc, 
            RectangleF rect, 
            StiNumberBoxElement element,
            string str,
            System.Drawing.Font font,
            SWM.Brush color,
            StringFormat sf,
            float scale)
        {
            // Uses the same inset as the range halves: 2*scale on the left, scale on top, and a
            // width reduced by 4*scale.
            var textRect = new RectangleF(
                rect.X + 2 * scale,
                rect.Y + scale, 
                rect.Width - 4 * scale,
                rect.Height).ToRect();

            // Left and Right keep their alignment; every other setting is drawn centred.
            var sfAlign = StiTextHorAlignment.Left;
            if (element.HorAlignment == StiHorAlignment.Right)
                sfAlign = StiTextHorAlignment.Right;
            else if (element.HorAlignment != StiHorAlignment.Left)
                sfAlign = StiTextHorAlignment.Center;

            StiTextHelper.DrawText(
                dc,
                str,
                textRect,
                font,
                color,
                sfAlign,
                StiVertAlignment.Center);
        }
        #endregion

        private static StiNumberFormatService defaultFormatService;
        public static StiNumberFormatService DefaultFormatService
        {
            get
            {
                // Created on first access, then shared by all instances through the static field.
                if (defaultFormatService == null)
                {
                    defaultFormatService = new StiNumberFormatService();
                }

                return defaultFormatService;
            }
        }
    }
}
