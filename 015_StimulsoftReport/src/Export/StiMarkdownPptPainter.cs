/*
 * Translates the drawing calls of the markdown layout engine into PresentationML shape XML,
 * appended to a StringBuilder owned by the caller. Measuring calls go to a separate measure
 * context that the constructor creates and Dispose releases. Layout coordinates are shifted by the
 * origin and converted to EMUs. Shape ids come from the nextId callback, and hyperlinks and
 * pictures are registered through callbacks that return relationship ids. The link opened by
 * BeginLink tags every text run until EndLink, while a highlight set by DrawHighlight applies only
 * to the next DrawText.
 */
#region Using directives

using System;
using System.Drawing;
using System.Globalization;
using System.Text;

using Stimulsoft.Report.Markdown.Rendering;

#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Render context for the PPTX exporter.
    /// </summary>
    public sealed class StiMarkdownPptPainter : IStiRenderContext, IDisposable, IStiRenderContextRunLinks, IStiRenderContextHighlight
    {
        /// <summary>
        /// An EMU is 1/914400 inch, so one hundredth of an inch is 9144 EMUs.
        /// </summary>
        private const float EmuPerHiInch = 9144;

        /// <summary>
        /// There are 72 points per inch, so one hundredth of an inch is 0.72 pt; WriteLine uses
        /// this to turn the pen width into points.
        /// </summary>
        private const float PointsPerHiInch = 0.72f;

        /// <summary>
        /// This is the lower bound on stroke widths, used for DrawRect outlines and as the minimum
        /// pen width in DrawLine.
        /// </summary>
        private const float MinThickness = 0.75f;

        /// <summary>
        /// Shared output buffer; every shape is appended to it as one complete XML element.
        /// </summary>
        private readonly StringBuilder builder;

        private readonly IStiRenderContext measure;

        private readonly Func<int> nextId;

        private readonly Func<string, int> hyperlinkId;

        /// <summary>
        /// Takes a source string and the target width and height rounded up, and returns a
        /// relationship id; a null or empty id makes DrawImage draw a placeholder.
        /// </summary>
        private readonly Func<string, int, int, string> addPicture;

        private readonly float originX;

        private readonly float originY;

        /// <summary>
        /// A value of 0 means no link is open, and DrawText then writes no hlinkClick.
        /// </summary>
        private int openLinkId;

        private string openLinkTitle;

        /// <summary>
        /// Color.Empty has alpha 0, so the highlight is skipped once DrawText has consumed it.
        /// </summary>
        private Color pendingHighlight;

        #region IStiRenderContext

        /// <summary>
        /// Measurements are delegated, so the layout engine sizes text the same way as in other
        /// outputs while this class only writes XML.
        /// </summary>
        public float Dpi => measure.Dpi;

        public SizeF MeasureText(string text, StiFontSpec font)
        {
            return measure.MeasureText(text, font);
        }

        public float GetLineHeight(StiFontSpec font)
        {
            return measure.GetLineHeight(font);
        }

        public float GetFontAscent(StiFontSpec font)
        {
            return measure.GetFontAscent(font);
        }

        public float GetFontDescent(StiFontSpec font)
        {
            return measure.GetFontDescent(font);
        }

        public void BeginLink(string href, string title)
        {
            // For a link that cannot be exported, the open link state is left unchanged and its
            // text becomes a plain run.
            if (!StiMarkdownExportRender.IsExportableLink(href))
                return;

            // Without a hyperlinkId callback the id stays 0, so the text keeps no click action.
            openLinkId = hyperlinkId != null ? hyperlinkId(href) : 0;
            openLinkTitle = title;
        }

        public void EndLink()
        {
            openLinkId = 0;
            openLinkTitle = null;
        }

        public bool DrawHighlight(Color color)
        {
            // A transparent highlight is refused, and the false result tells the caller nothing
            // was queued.
            if (color.A == 0)
                return false;

            pendingHighlight = color;
            return true;
        }

        public void FillRect(float x, float y, float w, float h, Color color)
        {
            if ((color.A == 0) || (w <= 0) || (h <= 0))
                return;

            WriteRectangle(x, y, w, h, color, null, 0);
        }

        public void DrawRect(float x, float y, float w, float h, Color color)
        {
            if ((color.A == 0) || (w <= 0) || (h <= 0))
                return;

            WriteRectangle(x, y, w, h, null, color, MinThickness);
        }

        public void DrawLine(float x1, float y1, float x2, float y2, Color color, float thickness)
        {
            if (color.A == 0)
                return;

            // The pen is at least 0.75 wide, so hairlines stay visible.
            var penWidth = Math.Max(thickness, MinThickness);

            var w = Math.Abs(x2 - x1);
            var h = Math.Abs(y2 - y1);

            // If the line is no wider or taller than the pen it is treated as horizontal or
            // vertical and drawn as a filled rectangle at least one pen thick. For example, (0,5)
            // to (40,5) with thickness 1 becomes a 40 by 1 rectangle.
            if ((w <= penWidth) || (h <= penWidth))
                WriteRectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(w, penWidth), Math.Max(h, penWidth), color, null, 0);
            else
                WriteLine(Math.Min(x1, x2), Math.Min(y1, y2), w, h, (x2 - x1) * (y2 - y1) < 0, color, penWidth);
        }

        public void DrawText(string text, StiFontSpec font, Color color, float x, float y, float w, float h, bool rightAlign = false)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Link and highlight state is captured first; the highlight is cleared at once, so a
            // later DrawText won't reuse it.
            var linkId = openLinkId;
            var tooltip = openLinkTitle;
            var highlight = pendingHighlight;
            pendingHighlight = Color.Empty;

            builder.Append("<p:sp><p:nvSpPr><p:cNvPr id=\"")
                .Append(nextId())
                .Append("\" name=\"MarkdownText\"/>");

            builder.Append("<p:cNvSpPr txBox=\"1\"/><p:nvPr/></p:nvSpPr>");

            WriteFrame(x, y, w, h);

            builder.Append("<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom><a:noFill/></p:spPr>");

            // With no wrapping, zero insets and centered anchoring, the text sits at the frame the
            // layout measured instead of being reflowed by PowerPoint.
            builder.Append("<p:txBody><a:bodyPr wrap=\"none\" lIns=\"0\" tIns=\"0\" rIns=\"0\" bIns=\"0\" anchor=\"ctr\">");
            builder.Append("<a:noAutofit/></a:bodyPr><a:lstStyle/><a:p><a:pPr algn=\"");
            builder.Append(rightAlign ? "r" : "l");
            builder.Append("\"><a:lnSpc><a:spcPct val=\"100000\"/></a:lnSpc><a:buNone/></a:pPr>");

            // Size is in hundredths of a point; see HundredthsOfPoint.
            builder.Append("<a:r><a:rPr lang=\"en-US\" sz=\"").Append(HundredthsOfPoint(font.SizePt));

            // Each flag closes the previous attribute's quote and opens a new attribute, so the
            // quoting stays balanced whichever flags are set.
            if (font.Bold)
                builder.Append("\" b=\"1");

            if (font.Italic)
                builder.Append("\" i=\"1");

            builder.Append("\" dirty=\"0\"><a:solidFill>");
            AppendColor(color);
            builder.Append("</a:solidFill>");

            if (highlight.A > 0)
            {
                builder.Append("<a:highlight>");
                AppendColor(highlight);
                builder.Append("</a:highlight>");
            }

            builder.Append("<a:latin typeface=\"").Append(EscapeXml(font.Family)).Append("\"/>");
            builder.Append("<a:cs typeface=\"").Append(EscapeXml(font.Family)).Append("\"/>");

            if (linkId > 0)
            {
                // The relationship reference is "hId" followed by the number returned by
                // hyperlinkId.
                builder.Append("<a:hlinkClick xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" r:id=\"hId")
                    .Append(linkId);

                if (!string.IsNullOrEmpty(tooltip))
                    builder.Append("\" tooltip=\"").Append(EscapeXml(tooltip));

                builder.Append("\"/>");
            }

            builder.Append("</a:rPr>");
            builder.Append("<a:t>").Append(EscapeXml(text)).Append("</a:t></a:r></a:p></p:txBody></p:sp>");
        }

        public void DrawImage(string source, float x, float y, float w, float h)
        {
            if ((addPicture == null) || (w <= 0) || (h <= 0))
                return;

            // Pixel sizes are rounded up, so for example a width of 99.2 requests 100.
            var relationshipId = addPicture(source, (int)Math.Ceiling(w), (int)Math.Ceiling(h));
            if (string.IsNullOrEmpty(relationshipId))
            {
                // If no picture was registered, a gray outline keeps the image's space visible.
                DrawRect(x, y, w, h, Color.Gray);
                return;
            }

            builder.Append("<p:pic><p:nvPicPr><p:cNvPr id=\"")
                .Append(nextId())
                .Append("\" name=\"MarkdownPicture\"/>");

            builder.Append("<p:cNvPicPr><a:picLocks noChangeAspect=\"1\"/></p:cNvPicPr><p:nvPr/></p:nvPicPr>");

            builder.Append("<p:blipFill><a:blip xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" r:embed=\"")
                .Append(relationshipId)
                .Append("\"/><a:stretch><a:fillRect/></a:stretch></p:blipFill>");

            WriteFrame(x, y, w, h);

            builder.Append("<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr></p:pic>");
        }
        #endregion

        /// <summary>
        /// Writes a rectangle shape with an optional solid fill and an optional outline. A null
        /// fill writes noFill and a null line writes an empty ln, so FillRect gets no border and
        /// DrawRect gets no interior.
        /// </summary>
        private void WriteRectangle(float x, float y, float w, float h, Color? fill, Color? line, float lineWidth)
        {
            builder.Append("<p:sp><p:nvSpPr><p:cNvPr id=\"")
                .Append(nextId())
                .Append("\" name=\"MarkdownShape\"/>");

            builder.Append("<p:cNvSpPr/><p:nvPr/></p:nvSpPr>");

            WriteFrame(x, y, w, h);

            builder.Append("<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>");

            if (fill != null)
            {
                builder.Append("<a:solidFill>");
                AppendColor(fill.Value);
                builder.Append("</a:solidFill>");
            }
            else
            {
                builder.Append("<a:noFill/>");
            }

            if (line != null)
            {
                // The width is given in points and converted at 12700 EMUs per point, so 0.75
                // becomes 9525.
                builder.Append("<a:ln w=\"").Append((int)(lineWidth * 12700)).Append("\"><a:solidFill>");
                AppendColor(line.Value);
                builder.Append("</a:solidFill></a:ln>");
            }
            else
            {
                builder.Append("<a:ln><a:noFill/></a:ln>");
            }

            builder.Append("</p:spPr><p:txBody><a:bodyPr/><a:lstStyle/><a:p/></p:txBody></p:sp>");
        }

        /// <summary>
        /// Writes a preset line shape across the bounding box; when climbing, flipV makes it run
        /// from bottom-left to top-right instead of top-left to bottom-right.
        /// </summary>
        private void WriteLine(float x, float y, float w, float h, bool climbing, Color color, float thickness)
        {
            builder.Append("<p:sp><p:nvSpPr><p:cNvPr id=\"")
                .Append(nextId())
                .Append("\" name=\"MarkdownLine\"/>");

            builder.Append("<p:cNvSpPr/><p:nvPr/></p:nvSpPr>");

            builder.Append("<p:spPr><a:xfrm");

            if (climbing)
                builder.Append(" flipV=\"1\"");

            builder.Append("><a:off x=\"").Append(Emu(originX + x)).Append("\" y=\"").Append(Emu(originY + y));
            builder.Append("\"/><a:ext cx=\"").Append(Math.Max(1, Emu(w)));
            builder.Append("\" cy=\"").Append(Math.Max(1, Emu(h))).Append("\"/></a:xfrm>");

            builder.Append("<a:prstGeom prst=\"line\"><a:avLst/></a:prstGeom><a:noFill/>");
            // The thickness is converted to points and then to EMUs; a thickness of 1 gives
            // round(0.72 × 12700) = 9144.
            builder.Append("<a:ln w=\"").Append((int)Math.Round(thickness * PointsPerHiInch * 12700));
            builder.Append("\" cap=\"rnd\"><a:solidFill>");
            AppendColor(color);
            builder.Append("</a:solidFill><a:round/></a:ln>");

            builder.Append("</p:spPr><p:txBody><a:bodyPr/><a:lstStyle/><a:p/></p:txBody></p:sp>");
        }

        /// <summary>
        /// Opens spPr and writes the transform; callers must add the geometry and close spPr.
        /// Extents are at least 1 EMU, so a zero-sized box still produces a nonzero size.
        /// </summary>
        private void WriteFrame(float x, float y, float w, float h)
        {
            builder.Append("<p:spPr><a:xfrm><a:off x=\"").Append(Emu(originX + x));
            builder.Append("\" y=\"").Append(Emu(originY + y));
            builder.Append("\"/><a:ext cx=\"").Append(Math.Max(1, Emu(w)));
            builder.Append("\" cy=\"").Append(Math.Max(1, Emu(h))).Append("\"/></a:xfrm>");
        }

        private void AppendColor(Color color)
        {
            builder.Append("<a:srgbClr val=\"").Append(Hex(color));

            // Opaque colors need no alpha child, so the element is closed at once.
            if (color.A == 255)
            {
                builder.Append("\"/>");
                return;
            }

            // Alpha is written in thousandths of a percent; A = 128 gives round(128 × 100000 /
            // 255) = 50196.
            builder.Append("\"><a:alpha val=\"").Append((int)Math.Round(color.A * 100000f / 255));
            builder.Append("\"/></a:srgbClr>");
        }

        private static int Emu(float hiInches)
        {
            // For example, 2.5 units become round(22860) = 22860 EMUs.
            return (int)Math.Round(hiInches * EmuPerHiInch);
        }

        private static int HundredthsOfPoint(float sizePt)
        {
            // A 10 pt font gives round(10 × 0.96 × 100) = 960.
            return (int)Math.Round(sizePt * 0.96f * 100);
        }

        private static string Hex(Color color)
        {
            // Gives uppercase "RRGGBB"; alpha is left out here and written separately by
            // AppendColor.
            return color.R.ToString("X2", CultureInfo.InvariantCulture) +
                color.G.ToString("X2", CultureInfo.InvariantCulture) +
                color.B.ToString("X2", CultureInfo.InvariantCulture);
        }

        private static string EscapeXml(string text)
        {
            // The ampersand is replaced first, so the entities added by the later replacements are
            // not escaped twice.
            return text
                .Replace("&", "&amp;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;")
                .Replace("\"", "&quot;");
        }

        /// <summary>
        /// The measure context belongs to this painter, so the painter must be disposed after
        /// drawing.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)measure).Dispose();
        }

        #region Init

        public StiMarkdownPptPainter(StringBuilder builder, float originX, float originY, Func<int> nextId, Func<string, int> hyperlinkId, Func<string, int, int, string> addPicture)
        {
            this.hyperlinkId = hyperlinkId;
            this.addPicture = addPicture;
            this.builder = builder;
            this.originX = originX;
            this.originY = originY;
            this.nextId = nextId;

            measure = StiRenderBackend.CreateMeasureContext();
        }

        #endregion
    }
}
