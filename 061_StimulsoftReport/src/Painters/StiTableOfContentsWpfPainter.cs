/*
 * Draws the WPF designer preview of a table-of-contents band. When the band is the first in the
 * report or is disabled, it draws sample heading rows. There is one row per style from
 * GetStylesList, or a single placeholder heading style if the list is empty, and the last style is
 * repeated three times. Any other band gets a centered localized message instead. Rows stack
 * downward inside the clipped, margin-reduced area, and each row before the last is indented from
 * the previous one. Each row gets a background, a page number on one side and a dot-padded heading
 * name on the other.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using FontStyle = System.Drawing.FontStyle;

namespace Stimulsoft.Report.Painters;

public class StiTableOfContentsWpfPainter : StiBandWpfPainter
{
    #region Methods
    public override void PaintBandContent(StiBand band, DrawingContext dc, Rect rect)
    {
        var table = band as StiTableOfContents;

        // A disabled band also gets the sample rows, not the message.
        var paintFooter = table.IsFirstInReport || !table.Enabled;
        if (paintFooter)
        {
            PaintTableStyles(dc, table, rect);
        }
        else
        {
            PaintContainerName(dc, table, rect);
        }
    }

    private void PaintContainerName(DrawingContext dc, StiTableOfContents table, Rect rect)
    {
        // Nothing is drawn when the area is narrower than 100 or shorter than 50, or while
        // components are being dragged.
        if (rect.Width < 100 || rect.Height < 50 || table.Report.Info.IsComponentsMoving)
            return;

        string text = Loc.Get("Errors", "OneTableOfContentsAllowed");
        // Enabled bands use a darker gray text than disabled ones.
        var brush = table.Enabled
            ? new SolidColorBrush(Color.FromRgb(102, 99, 99))
            : StiColor.Get("bfbfbf").ToWpfBrush();

        var flowDirection = table.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        var ft = new FormattedText(text, CultureInfo.InvariantCulture, flowDirection, new Typeface("Segoe UI"), 8, brush, StiScaleUI.Factor);
        // Centers the text in both directions, e.g. a width of 200 and a text width of 60 give x =
        // rect.X + 70.
        dc.DrawText(ft, new Point(rect.X + (rect.Width - ft.Width) / 2, rect.Y + (rect.Height - ft.Height) / 2));
    }

    private void PaintTableStyles(DrawingContext dc, StiTableOfContents table, Rect rect)
    {
        // The clip is pushed before the margins shrink the rect, so rows are cut at the band edge.
        // The finally block pops it even if painting throws, keeping the DrawingContext stack
        // balanced.
        dc.PushClip(new RectangleGeometry(rect));
        rect = ApplyMargins(table, rect);

        try
        {
            double d = rect.X;
            double y = rect.Y;
            double width = rect.Width;
            int stringNumber = 1;

            var styles = table.GetStylesList();

            // A placeholder style ensures the preview always shows at least one row.
            if (!styles.Any())
            {
                styles.Add(new StiStyle(Loc.GetMain("Heading") + "1"));
            }

            foreach (StiStyle style in styles)
            {
                bool isLast = (styles.IndexOf(style) == styles.Count - 1);
                // The last style is drawn three times and all others once.
                int x = isLast ? 3 : 1;

                for (int count = 0; count < x; count++)
                {
                    // Width shrinks by one indent per level, so painting stops once the indents
                    // exceed the available width.
                    if (width < 0) break;

                    // The sample string is never drawn; it is measured only to get a line height
                    // for the style's font.
                    var ft = new FormattedText("ASDFGHJKJLQWERTZXV123456789", CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                        new Typeface(style.Font.Name), 10, Brushes.Black, StiScaleUI.Factor);

                    // Example: a text height of 13 at zoom 1 with line spacing 1 gives a row
                    // height of 19.5.
                    double height = ft.Height * table.Page.Zoom * 1.5 * style.LineSpacing;
                    // The heading name carries 300 dots as a leader. PaintStyleItem bounds it with
                    // MaxTextWidth so it stops short of the page number.
                    string name = $"{Loc.GetMain("Heading")}{stringNumber}{DotsString}";

                    Rect r = new Rect(d, y, width, height);

                    PaintStyleItem(dc, table, r, style, name, stringNumber, (float)table.Page.Zoom);

                    if (!isLast)
                    {
                        // In right-to-left mode only the width shrinks, so the indent comes off
                        // the right edge instead of the left.
                        if (!table.RightToLeft) d += Indent(table);
                        width -= Indent(table);
                    }

                    y += height;
                    stringNumber++;

                    // Ends this style's repetitions once past the bottom; anything drawn beyond
                    // the area is cut by the clip.
                    if (y > rect.Bottom) break;
                }
            }
        }
        finally
        {
            dc.Pop();
        }
    }

    private void PaintStyleItem(DrawingContext dc, StiTableOfContents table, Rect rect, StiStyle style, string name, int index, float scale)
    {
        if (style.AllowUseBrush)
        {
            StiWpfDrawing.DrawRectangle(dc, style.Brush.ToWpfBrush(false), null, rect);
        }
        else
        {
            // The white fill extends one unit past the right and bottom edges; the size is
            // restored before text is laid out.
            rect.Width += 1;
            rect.Height += 1;
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, rect);
            rect.Width -= 1;
            rect.Height -= 1;
        }

        // Rows with no width or height left get a background only.
        if (rect.Width <= 0 || rect.Height <= 0) return;

        if (style.AllowUseFont)
        {
            string indexStr = index.ToString();

            Brush brush = style.TextBrush.ToWpfBrush(false);
            var flowDir = table.RightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;

            if (!style.AllowUseTextBrush) brush = Brushes.Black;

            FormattedText ft1;
            if (style.AllowUseFont)
            {
                ft1 = new FormattedText(indexStr, CultureInfo.InvariantCulture, flowDir, new Typeface(style.Font.Name), 10, brush, StiScaleUI.Factor);
                if ((style.Font.Style & FontStyle.Bold) == FontStyle.Bold) ft1.SetFontWeight(FontWeights.SemiBold);
                if ((style.Font.Style & FontStyle.Italic) == FontStyle.Italic) ft1.SetFontStyle(FontStyles.Italic);
            }
            else
            {
                ft1 = new FormattedText(indexStr, CultureInfo.InvariantCulture, flowDir, new Typeface("Arial"), style.Font.Size, brush, StiScaleUI.Factor);
            }

            ft1.Trimming = TextTrimming.None;

            // The number sits at the right edge, or at the left edge in right-to-left mode.
            Point p = table.RightToLeft ? new Point(rect.X, rect.Top) : new Point(rect.Right - ft1.Width, rect.Top);
            dc.DrawText(ft1, p);

            FormattedText ft2;
            if (style.AllowUseFont)
            {
                ft2 = new FormattedText(name, CultureInfo.InvariantCulture, flowDir, new Typeface(style.Font.Name), 10, brush, StiScaleUI.Factor);
                if ((style.Font.Style & FontStyle.Bold) == FontStyle.Bold) ft2.SetFontWeight(FontWeights.SemiBold);
                if ((style.Font.Style & FontStyle.Italic) == FontStyle.Italic) ft2.SetFontStyle(FontStyles.Italic);
            }
            else
            {
                ft2 = new FormattedText(name, CultureInfo.InvariantCulture, flowDir, new Typeface("Arial"), style.Font.Size, brush, StiScaleUI.Factor);
            }

            // The name gets the remaining width minus a 4-unit gap, e.g. 200 - 10 - 4 = 186, and
            // never below 0.
            double textWidth = rect.Width - ft1.Width - 4;
            if (textWidth < 0) textWidth = 0;
            ft2.MaxTextWidth = textWidth;

            Point p2 = table.RightToLeft ? new Point(rect.Left + ft1.Width, rect.Top) : new Point(rect.Left, rect.Top);
            dc.DrawText(ft2, p2);
        }
    }

    private double Indent(StiTableOfContents table)
    {
        // table.Indent goes through ConvertFromHInches and is then scaled by the page zoom,
        // matching the zoomed rects it offsets.
        return table.Report.Unit.ConvertFromHInches(table.Indent) * table.Page.Zoom;
    }

    private static Rect ApplyMargins(StiTableOfContents table, Rect rect)
    {
        var margins = table.Margins;
        double x = rect.X;
        double y = rect.Y;
        double width = rect.Width;
        double height = rect.Height;

        // Margins are scaled by the zoom, and the resulting size is clamped at zero rather than
        // going negative.
        x += margins.Left * table.Page.Zoom;
        width -= margins.Left * table.Page.Zoom;
        y += margins.Top * table.Page.Zoom;
        height -= margins.Top * table.Page.Zoom;
        width -= margins.Right * table.Page.Zoom;
        height -= margins.Bottom * table.Page.Zoom;

        if (width < 0) width = 0;
        if (height < 0) height = 0;

        return new Rect(x, y, width, height);
    }
    #endregion

    #region Properties
    private string dotsString;
    private string DotsString
    {
        get
        {
            // Built on first use and reused by every later row this painter draws.
            dotsString ??= new string('.', 300);
            return dotsString;
        }
    }
    #endregion
}
