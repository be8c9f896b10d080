using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Helpers
{
    /// <summary>
    /// Lays out text with HTML tags (through Base's StiTextRenderer) for the dashboards' titles and tooltips: the
    /// default text options of such text and the size its runs take in a rectangle.
    /// </summary>
    public static class StiAutoSizeHtmlTextHelper
    {
        #region Methods
        /// <summary>
        /// The options of one line of text: no wrap, no trimming, no line limit, left to right, no hotkey prefix.
        /// </summary>
        public static StiTextOptions GetDefaultTextOptions(object textObj)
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
        /// The size of the runs of the text laid out in the rectangle (in the units of the graphics): from the
        /// rectangle's top-left corner to the right end of the widest run and the bottom of the lowest line.
        /// </summary>
        public static SizeD Measure(Graphics g, RectangleD rect, string text, object textObj, double? scale = null)
        {
            if (string.IsNullOrEmpty(text)) return new SizeD(0, 0);

            var textOptions = GetDefaultTextOptions(textObj);
            var horAlignment = (textObj as IStiTextHorAlignment)?.HorAlignment ?? StiTextHorAlignment.Left;
            var vertAlignment = (textObj as IStiVertAlignment)?.VertAlignment ?? StiVertAlignment.Top;

            var runs = new List<StiTextRenderer.RunInfo>();
            var fontStates = new List<StiTextRenderer.StiFontState>();
            using (var font = new Font("Arial", 12))
            {
                StiTextRenderer.DrawTextForOutput(g, text, font, new RectangleD(0, 0, rect.Width, rect.Height), Color.Black,
                    Color.Transparent, 1, horAlignment, vertAlignment, textOptions.WordWrap, false, scale ?? 1, 0,
                    textOptions.Trimming, textOptions.LineLimit, true, runs, fontStates, textOptions);
            }

            double width = 0;
            double height = 0;
            foreach (var run in runs)
            {
                double runWidth = 0;
                foreach (var w in run.Widths)
                    runWidth += w;

                width = Math.Max(width, run.XPos + runWidth);
                height = Math.Max(height, run.YPos + fontStates[run.FontIndex].LineHeight);
            }

            return new SizeD(width, height);
        }

        /// <summary>
        /// Draws the runs of the text laid out in the rectangle as Measure lays them out, in the text color.
        /// </summary>
        public static void Draw(Graphics g, RectangleD rect, string text, object textObj, double scale, Color textColor,
            bool wordWrap, StringTrimming trimming)
        {
            if (string.IsNullOrEmpty(text)) return;

            var textOptions = GetDefaultTextOptions(textObj);
            textOptions.WordWrap = wordWrap;
            textOptions.Trimming = trimming;
            var horAlignment = (textObj as IStiTextHorAlignment)?.HorAlignment ?? StiTextHorAlignment.Left;
            var vertAlignment = (textObj as IStiVertAlignment)?.VertAlignment ?? StiVertAlignment.Top;

            var runs = new List<StiTextRenderer.RunInfo>();
            var fontStates = new List<StiTextRenderer.StiFontState>();
            using (var font = new Font("Arial", 12))
            {
                StiTextRenderer.DrawTextForOutput(g, text, font, new RectangleD(0, 0, rect.Width, rect.Height), textColor,
                    Color.Transparent, 1, horAlignment, vertAlignment, wordWrap, false, scale, 0,
                    trimming, textOptions.LineLimit, true, runs, fontStates, textOptions);
            }

            foreach (var run in runs)
            {
                var x = rect.X + run.XPos;
                var fontState = fontStates[run.FontIndex];
                using (var brush = new SolidBrush(run.TextColor.A == 0 ? textColor : run.TextColor))
                    g.DrawString(run.Text, fontState.FontScaled ?? fontState.FontBase, brush, (float)x, (float)(rect.Y + run.YPos),
                        StringFormat.GenericTypographic);
            }
        }

        /// <summary>
        /// The address of the link (an "a" tag with its "href") whose text lies under the point, else null.
        /// </summary>
        public static string GetHyperlinkUnderMouse(Graphics g, RectangleD rect, string text, object textObj, System.Drawing.Point point, double scale)
        {
            if (string.IsNullOrEmpty(text)) return null;

            var links = System.Text.RegularExpressions.Regex.Matches(text,
                "<a\\s+[^>]*href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            if (links.Count == 0) return null;

            var textOptions = GetDefaultTextOptions(textObj);
            var runs = new List<StiTextRenderer.RunInfo>();
            var fontStates = new List<StiTextRenderer.StiFontState>();
            using (var font = new Font("Arial", 12))
            {
                StiTextRenderer.DrawTextForOutput(g, text, font, new RectangleD(0, 0, rect.Width, rect.Height), Color.Black,
                    Color.Transparent, 1, StiTextHorAlignment.Left, StiVertAlignment.Top, textOptions.WordWrap, false, scale, 0,
                    textOptions.Trimming, textOptions.LineLimit, true, runs, fontStates, textOptions);
            }

            foreach (var run in runs)
            {
                double runWidth = 0;
                foreach (var w in run.Widths)
                    runWidth += w;

                var runRect = new RectangleD(rect.X + run.XPos, rect.Y + run.YPos, runWidth, fontStates[run.FontIndex].LineHeight);
                if (!runRect.Contains(point.X, point.Y) || string.IsNullOrWhiteSpace(run.Text)) continue;

                foreach (System.Text.RegularExpressions.Match link in links)
                {
                    var linkText = StiTextRenderer.GetPlainTextFromHtmlTags(link.Groups[2].Value);
                    if (linkText.Contains(run.Text.Trim()))
                        return link.Groups[1].Value;
                }
            }
            return null;
        }
        #endregion
    }
}
