/*
 * Draws and measures HTML-formatted text for WPF, using the report engine's GDI+ text layout only
 * to compute runs. Draw lays the text out on a scratch 1×1 bitmap Graphics, which fills lists of
 * runs and font states. It then paints each run's background box and text with WPF FormattedText,
 * offset into the clipped rectangle. Measure builds the same kind of scratch Graphics in
 * millimeter units and passes it to the shared auto-size measurer. GetDefaultTextOptions gives the
 * baseline options that the plain-text WPF helper also starts from.
 */
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Wpf;
using System.Globalization;
using Stimulsoft.Report;
using System.Drawing.Text;
using Stimulsoft.Report.Dashboard;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    internal static class StiWpfAutoSizeHtmlTextHelper
    {
        /// <summary>
        /// Runs that extend past rect are cut off by the clip, which stays pushed for the whole
        /// loop and is popped at the end.
        /// </summary>
        internal static void Draw(DrawingContext dc, RectangleD rect, string text, object textObj, double? scale = null,
            Color? foreColor = null, bool wordWrap = false, StringTrimming trimming = StringTrimming.None)
        {
            var textOptions = GetDefaultTextOptions();
            textOptions.WordWrap = wordWrap;
            textOptions.Trimming = trimming;

            var horAlignment = GetHorAlignment(textObj);
            var verAlignment = GetVerAlignment(textObj);

            // This push must stay balanced by the Pop after the loop; an exception in between
            // leaves the clip on the context.
            dc.PushClip(new RectangleGeometry(rect.ToRect()));

            var runs = new System.Collections.Generic.List<StiTextRenderer.RunInfo>();
            var fontStates = new System.Collections.Generic.List<StiTextRenderer.StiFontState>();
            // The layout call receives a fixed 12-pt Arial as its font argument and fills runs and
            // fontStates, which are all that is read back afterward.
            using (var font = new Font("Arial", 12))
                using (var bmp = new Bitmap(1, 1))
                {
                    // The bitmap only provides a 96-DPI Graphics to lay text out against and is
                    // disposed right after layout.
                    bmp.SetResolution(96, 96);
                    using (var grFont = Graphics.FromImage(bmp))
                    {
                        grFont.PageUnit = GraphicsUnit.Millimeter;
                        grFont.PageScale = 1;
                        StiTextRenderer.DrawTextForOutput(grFont, text, font,
                            new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), foreColor ?? Color.Black, Color.Transparent, 1,
                            horAlignment, verAlignment, true, false, 1, 0, textOptions.Trimming, textOptions.LineLimit, true, runs, fontStates, textOptions);
                    }
                }

            foreach (var info in runs)
            {
                var backBrush = info.BackColor.ToWpfBrush();
                var textBrush = info.TextColor.ToWpfBrush();

                // The background box width is the sum of the run's Widths entries; for example, 5,
                // 7 and 6 give an 18-unit-wide box.
                double width = 0;
                for (var i = 0; i < info.Widths.Length; i++)
                {
                    width += info.Widths[i];
                }

                // FontIndex points into the fontStates list filled by the same layout call, so the
                // two lists must come from one call.
                var fontState = fontStates[info.FontIndex];
                var tf = StiHtmlTagsRender.GetTypeface(fontState);
                // Run positions are relative to rect, so rect's origin is added to place them on
                // the context.
                double x = info.XPos + rect.X;
                double y = info.YPos + rect.Y;

                var rectt = new Rect(new Point(x, y), new Size(width, fontState.LineHeight));

                dc.DrawRectangle(backBrush, null, rectt);

#pragma warning disable CS0618
                // Point size is converted to WPF units by 4/3 (96/72), so 12 pt becomes 16. The
                // scaled font is used when the layout produced one; otherwise the base font is
                // used.
                var formattedText = new FormattedText(info.Text,
                    Report.StiOptions.Print.FixNet46WpfCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture,
                    FlowDirection.LeftToRight, tf,
                    fontState.FontScaled != null ? fontState.FontScaled.Size * 4 / 3 : fontState.FontBase.Size * 4 / 3,
                    textBrush, StiScale.Factor);
#pragma warning restore CS0618

                // Strikeout and underline are taken from the base font even when the size comes
                // from the scaled font.
                var decorations = new TextDecorationCollection();
                if (fontState.FontBase.Strikeout) decorations.Add(TextDecorations.Strikethrough);
                if (fontState.FontBase.Underline) decorations.Add(TextDecorations.Underline);

                formattedText.SetTextDecorations(decorations);

                dc.DrawText(formattedText, new Point(x, y));
            }

            dc.Pop();
        }

        /// <summary>
        /// The scale drives both the Graphics PageScale and the scale argument passed on; for
        /// example, a scale of 2 sets PageScale 2 and forwards 2.
        /// </summary>
        internal static SizeD Measure(string text, RectangleD rect, object textObj, double scale = 1d)
        {
            using (var bmp = new Bitmap(1, 1))
            {
                bmp.SetResolution(96, 96);
                using (var graphics = Graphics.FromImage(bmp))
                {
                    graphics.PageUnit = GraphicsUnit.Millimeter;
                    graphics.PageScale = (float)scale;

                    return StiAutoSizeHtmlTextHelper.Measure(graphics, rect, text, textObj, scale);
                }
            }
        }

        /// <summary>
        /// A new object is returned on each call, so callers can set WordWrap or Trimming without
        /// affecting other callers.
        /// </summary>
        internal static StiTextOptions GetDefaultTextOptions()
        {
            return new StiTextOptions
            {
                Angle = 0,
                HotkeyPrefix = HotkeyPrefix.None,
                LineLimit = false,
                RightToLeft = false,
                Trimming = StringTrimming.None,
                WordWrap = false
            };
        }

        /// <summary>
        /// Objects without the horizontal-alignment interface, null included, fall back to Left.
        /// </summary>
        private static StiTextHorAlignment GetHorAlignment(object textObj)
        {
            return textObj is Stimulsoft.Report.Components.IStiTextHorAlignment ?
                ((Stimulsoft.Report.Components.IStiTextHorAlignment)textObj).HorAlignment :
                StiTextHorAlignment.Left;
        }

        /// <summary>
        /// Objects without the vertical-alignment interface, null included, fall back to Top.
        /// </summary>
        private static StiVertAlignment GetVerAlignment(object textObj)
        {
            return textObj is Stimulsoft.Report.Components.IStiVertAlignment ?
                ((Stimulsoft.Report.Components.IStiVertAlignment)textObj).VertAlignment :
                StiVertAlignment.Top;
        }

        private static double GetTextScale(double? scale, object textObject)
        {
            var element = textObject as IStiElement;
            var zoom = element != null && element.IsDesigning ? ((IStiElement)textObject).Zoom : 1;

            return (scale ?? 1) * zoom;
        }
    }
}
