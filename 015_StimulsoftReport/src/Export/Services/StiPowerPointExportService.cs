#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Markdown.Rendering;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to PowerPoint (Office Open XML, pptx): a slide a page of the
    /// size of the page; each text a text box at its place with its font, colors, border and
    /// alignment, lines and rectangles of the primitives as lines, markdown through its slide
    /// painter, the other components as pictures, hyperlinks; the document encrypted with a
    /// password.
    /// </summary>
    public class StiPowerPointExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Ppt2007;

        public override string DefaultExtension => "pptx";

        public override string GroupCategory => "Document";

        public override int Position => 12;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypePpt2007File");

        public override string GetFilter()
        {
            return GetFileFilter("Ppt2007Files", "*.pptx");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportPowerPoint(report, stream, settings as StiPowerPointExportSettings ?? new StiPpt2007ExportSettings());
        }
        #endregion

        #region Fields
        private const string Namespaces = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" " +
            "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";

        private StringBuilder sb;
        private List<Tuple<string, string, string>> slideRels;
        private int shapeId;
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as a pptx presentation.
        /// </summary>
        public void ExportPowerPoint(StiReport report, Stream stream, StiPowerPointExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                var package = new StiOpenXmlPackage();
                var imageCount = 0;
                var presentationRels = new List<Tuple<string, string, string>> { Tuple.Create("rId1", "slideMaster", "slideMasters/slideMaster1.xml") };
                var slideIds = new StringBuilder();
                long slideWidth = 9144000, slideHeight = 6858000;

                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    var page = pages[index];
                    var unit = page.Unit;
                    var margins = StiExportHelper.GetMargins(page);
                    if (index == 0)
                    {
                        slideWidth = Emu(unit.ConvertToHInches(page.PageWidth));
                        slideHeight = Emu(unit.ConvertToHInches(page.PageHeight));
                    }

                    sb = new StringBuilder($"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<p:sld {Namespaces}><p:cSld>");
                    var background = StiBrush.ToColor(page.Brush);
                    if (background.A > 0)
                        sb.Append($"<p:bg><p:bgPr><a:solidFill><a:srgbClr val=\"{StiWordExportService.Hex(background)}\"/></a:solidFill><a:effectLst/></p:bgPr></p:bg>");
                    sb.Append("<p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>");
                    slideRels = new List<Tuple<string, string, string>> { Tuple.Create("rId1", "slideLayout", "../slideLayouts/slideLayout1.xml") };
                    shapeId = 1;

                    string AddImage(Image image)
                    {
                        var id = $"rIdImage{slideRels.Count + 1}";
                        imageCount++;
                        using (var png = new MemoryStream())
                        {
                            image.Save(png, ImageFormat.Png);
                            package.Add($"ppt/media/image{imageCount}.png", png.ToArray(), null);
                        }
                        slideRels.Add(Tuple.Create(id, "image", $"../media/image{imageCount}.png"));
                        return id;
                    }

                    int LinkId(string link)
                    {
                        var number = slideRels.Count + 1;
                        slideRels.Add(Tuple.Create($"hId{number}", "hyperlink", link));
                        return number;
                    }

                    foreach (var comp in StiExportHelper.GetComponents(page))
                    {
                        var rect = StiExportHelper.GetRect(comp).ToRectangleF();
                        rect.Offset((float)margins.Left, (float)margins.Top);
                        WriteComponent(comp, rect, settings, AddImage, LinkId);
                    }

                    sb.Append("</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>");
                    package.Add($"ppt/slides/slide{index + 1}.xml", sb.ToString(), "application/vnd.openxmlformats-officedocument.presentationml.slide+xml");
                    package.AddRelationships($"ppt/slides/slide{index + 1}.xml", slideRels);
                    presentationRels.Add(Tuple.Create($"rIdSlide{index + 1}", "slide", $"slides/slide{index + 1}.xml"));
                    slideIds.Append($"<p:sldId id=\"{256 + index}\" r:id=\"rIdSlide{index + 1}\"/>");
                }

                presentationRels.Add(Tuple.Create("rIdTheme", "theme", "theme/theme1.xml"));
                package.Add("ppt/presentation.xml", $"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<p:presentation {Namespaces}>" +
                    "<p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst>" +
                    (slideIds.Length > 0 ? $"<p:sldIdLst>{slideIds}</p:sldIdLst>" : string.Empty) +
                    $"<p:sldSz cx=\"{slideWidth}\" cy=\"{slideHeight}\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>",
                    "application/vnd.openxmlformats-officedocument.presentationml.presentation.main+xml");
                package.AddRelationships("ppt/presentation.xml", presentationRels);

                package.Add("ppt/slideMasters/slideMaster1.xml", $"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<p:sldMaster {Namespaces}>" +
                    "<p:cSld><p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/></p:spTree></p:cSld>" +
                    "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>" +
                    "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>",
                    "application/vnd.openxmlformats-officedocument.presentationml.slideMaster+xml");
                package.AddRelationships("ppt/slideMasters/slideMaster1.xml", new[]
                {
                    Tuple.Create("rId1", "slideLayout", "../slideLayouts/slideLayout1.xml"),
                    Tuple.Create("rId2", "theme", "../theme/theme1.xml")
                });
                package.Add("ppt/slideLayouts/slideLayout1.xml", $"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<p:sldLayout {Namespaces} type=\"blank\" preserve=\"1\">" +
                    "<p:cSld name=\"Blank\"><p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/></p:spTree></p:cSld>" +
                    "<p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>",
                    "application/vnd.openxmlformats-officedocument.presentationml.slideLayout+xml");
                package.AddRelationships("ppt/slideLayouts/slideLayout1.xml", new[] { Tuple.Create("rId1", "slideMaster", "../slideMasters/slideMaster1.xml") });
                package.Add("ppt/theme/theme1.xml", GetTheme(), "application/vnd.openxmlformats-officedocument.theme+xml");
                package.AddProperties(report, "ppt/presentation.xml", "officeDocument", null, null);
                package.Save(stream, settings.EncryptionPassword);
            }
            finally
            {
                FinishExport(report);
            }
        }

        private void WriteComponent(StiComponent comp, RectangleF rect, StiPowerPointExportSettings settings, Func<Image, string> addImage, Func<string, int> linkId)
        {
            switch (comp)
            {
                case StiHorizontalLinePrimitive line:
                    WriteLine(rect.Left, rect.Top, rect.Right, rect.Top, line.Color, line.Size, line.Style);
                    return;

                case StiVerticalLinePrimitive line:
                    WriteLine(rect.Left, rect.Top, rect.Left, rect.Bottom, line.Color, line.Size, line.Style);
                    return;
            }
            if (rect.Width <= 0 || rect.Height <= 0) return;

            if (comp.GetType() == typeof(StiRectanglePrimitive))
            {
                var primitive = (StiRectanglePrimitive)comp;
                if (primitive.TopSide) WriteLine(rect.Left, rect.Top, rect.Right, rect.Top, primitive.Color, primitive.Size, primitive.Style);
                if (primitive.BottomSide) WriteLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, primitive.Color, primitive.Size, primitive.Style);
                if (primitive.LeftSide) WriteLine(rect.Left, rect.Top, rect.Left, rect.Bottom, primitive.Color, primitive.Size, primitive.Style);
                if (primitive.RightSide) WriteLine(rect.Right, rect.Top, rect.Right, rect.Bottom, primitive.Color, primitive.Size, primitive.Style);
                return;
            }

            if (comp is StiMarkdown markdown && !markdown.IsExportAsImage(StiExportFormat.Ppt2007))
            {
                WriteShape(comp, rect, null, null);
                using (var painter = new StiMarkdownPptPainter(sb, 0, 0, () => ++shapeId, linkId, (source, width, height) =>
                {
                    using (var image = StiImageCache.GetImage(source, Math.Max(1, width), Math.Max(1, height)))
                        return image != null ? addImage(image) : null;
                }))
                {
                    StiMarkdownExportRender.Render(markdown, painter, rect);
                }
                return;
            }

            var text = comp is StiContainer || (comp is StiText textComp && textComp.IsExportAsImage(StiExportFormat.Ppt2007)) ? null : StiExportHelper.GetText(comp);
            if (comp is StiContainer || text != null)
            {
                var link = comp.HyperlinkValue?.ToString()?.Trim();
                WriteShape(comp, rect, text, string.IsNullOrEmpty(link) || link.StartsWith("#", StringComparison.Ordinal) ? null : $"hId{linkId(link)}");
                return;
            }

            using (var image = StiExportHelper.GetImage(comp, settings.ImageResolution, settings.ImageResolutionMode))
            {
                if (image == null) return;
                var id = addImage(image);
                var number = ++shapeId;
                sb.Append($"<p:pic><p:nvPicPr><p:cNvPr id=\"{number}\" name=\"{StiOpenXmlPackage.Escape(comp.Name)}\"/><p:cNvPicPr/><p:nvPr/></p:nvPicPr>");
                sb.Append($"<p:blipFill><a:blip r:embed=\"{id}\"/><a:stretch><a:fillRect/></a:stretch></p:blipFill>");
                sb.Append($"<p:spPr>{Transform(rect, 0)}<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></p:spPr></p:pic>");
            }
        }

        /// <summary>
        /// Writes the shape of the component: its background, its border (one outline when all its
        /// sides are alike, else a line a side) and its text.
        /// </summary>
        private void WriteShape(StiComponent comp, RectangleF rect, string text, string linkId)
        {
            var textComp = comp as StiText;
            var border = StiExportHelper.GetBorder(comp);
            var sides = border == null ? new StiBorderSide[0] : new[] { StiBorderSides.Top, StiBorderSides.Right, StiBorderSides.Bottom, StiBorderSides.Left }
                .Select(side => StiWordExportService.GetSide(border, side)).ToArray();
            var whole = sides.Length == 4 && sides.All(s => s != null && s.Style != StiPenStyle.None && s.Color == sides[0].Color && s.Size == sides[0].Size && s.Style == sides[0].Style);

            var number = ++shapeId;
            sb.Append($"<p:sp><p:nvSpPr><p:cNvPr id=\"{number}\" name=\"{StiOpenXmlPackage.Escape(comp.Name)}\"/><p:cNvSpPr{(text != null ? " txBox=\"1\"" : string.Empty)}/><p:nvPr/></p:nvSpPr>");
            sb.Append($"<p:spPr>{Transform(rect, 0)}<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>");
            var back = StiExportHelper.GetBackColor(comp);
            sb.Append(back.A > 0 ? Fill(back) : "<a:noFill/>");
            sb.Append(whole ? Line(sides[0].Color, sides[0].Size, sides[0].Style) : "<a:ln><a:noFill/></a:ln>");
            sb.Append("</p:spPr>");

            if (text != null)
            {
                var anchor = textComp?.VertAlignment == StiVertAlignment.Center ? "ctr" : textComp?.VertAlignment == StiVertAlignment.Bottom ? "b" : "t";
                var angle = (int)Math.Round(textComp?.Angle ?? 0) % 360;
                var vertical = angle == 90 ? " vert=\"vert270\"" : angle == 270 || angle == -90 ? " vert=\"vert\"" : string.Empty;
                sb.Append($"<p:txBody><a:bodyPr wrap=\"{(textComp?.WordWrap == true ? "square" : "none")}\" lIns=\"0\" tIns=\"0\" rIns=\"0\" bIns=\"0\" anchor=\"{anchor}\"{vertical}><a:noAutofit/></a:bodyPr><a:lstStyle/>");
                var alignment = textComp?.HorAlignment == StiTextHorAlignment.Center ? "ctr" : textComp?.HorAlignment == StiTextHorAlignment.Right ? "r" : textComp?.HorAlignment == StiTextHorAlignment.Width ? "just" : "l";
                foreach (var line in text.Replace("\r\n", "\n").Split('\n'))
                {
                    sb.Append($"<a:p><a:pPr algn=\"{alignment}\"/>");
                    if (line.Length > 0) sb.Append($"<a:r>{RunProperties(textComp, linkId)}<a:t>{StiOpenXmlPackage.Escape(line)}</a:t></a:r>");
                    else sb.Append($"<a:endParaRPr lang=\"en-US\" sz=\"{(int)Math.Round((textComp?.Font?.SizeInPoints ?? 10) * 100)}\"/>");
                    sb.Append("</a:p>");
                }
                sb.Append("</p:txBody>");
            }
            sb.Append("</p:sp>");

            if (!whole && border != null)
            {
                if (sides[0] != null) WriteLine(rect.Left, rect.Top, rect.Right, rect.Top, sides[0].Color, sides[0].Size, sides[0].Style);
                if (sides[1] != null) WriteLine(rect.Right, rect.Top, rect.Right, rect.Bottom, sides[1].Color, sides[1].Size, sides[1].Style);
                if (sides[2] != null) WriteLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, sides[2].Color, sides[2].Size, sides[2].Style);
                if (sides[3] != null) WriteLine(rect.Left, rect.Top, rect.Left, rect.Bottom, sides[3].Color, sides[3].Size, sides[3].Style);
            }
        }

        private static string RunProperties(StiText text, string linkId)
        {
            var font = text?.Font;
            var sb = new StringBuilder("<a:rPr lang=\"en-US\"");
            if (font != null)
            {
                sb.Append($" sz=\"{(int)Math.Round(font.SizeInPoints * 100)}\"");
                if (font.Bold) sb.Append(" b=\"1\"");
                if (font.Italic) sb.Append(" i=\"1\"");
                if (font.Underline) sb.Append(" u=\"sng\"");
                if (font.Strikeout) sb.Append(" strike=\"sngStrike\"");
            }
            sb.Append(" dirty=\"0\">");
            sb.Append(Fill(text != null ? StiBrush.ToColor(text.TextBrush) : Color.Black));
            if (font != null)
            {
                var name = StiOpenXmlPackage.Escape(font.OriginalFontName ?? font.Name);
                sb.Append($"<a:latin typeface=\"{name}\"/><a:cs typeface=\"{name}\"/>");
            }
            if (linkId != null) sb.Append($"<a:hlinkClick r:id=\"{linkId}\"/>");
            sb.Append("</a:rPr>");
            return sb.ToString();
        }

        private void WriteLine(double x1, double y1, double x2, double y2, Color color, double size, StiPenStyle style)
        {
            if (style == StiPenStyle.None || color.A == 0) return;

            var rect = new RectangleF((float)Math.Min(x1, x2), (float)Math.Min(y1, y2), (float)Math.Abs(x2 - x1), (float)Math.Abs(y2 - y1));
            var number = ++shapeId;
            sb.Append($"<p:cxnSp><p:nvCxnSpPr><p:cNvPr id=\"{number}\" name=\"Line {number}\"/><p:cNvCxnSpPr/><p:nvPr/></p:nvCxnSpPr>");
            sb.Append($"<p:spPr>{Transform(rect, 0)}<a:prstGeom prst=\"line\"><a:avLst/></a:prstGeom>{Line(color, size, style)}</p:spPr></p:cxnSp>");
        }

        private static string Transform(RectangleF rect, int angle)
        {
            return $"<a:xfrm{(angle != 0 ? $" rot=\"{angle * 60000}\"" : string.Empty)}><a:off x=\"{Emu(rect.X)}\" y=\"{Emu(rect.Y)}\"/><a:ext cx=\"{Math.Max(0, Emu(rect.Width))}\" cy=\"{Math.Max(0, Emu(rect.Height))}\"/></a:xfrm>";
        }

        private static string Fill(Color color)
        {
            var alpha = color.A < 255 ? $"<a:alpha val=\"{color.A * 100000 / 255}\"/>" : string.Empty;
            return $"<a:solidFill><a:srgbClr val=\"{StiWordExportService.Hex(color)}\">{alpha}</a:srgbClr></a:solidFill>";
        }

        private static string Line(Color color, double size, StiPenStyle style)
        {
            string dash;
            switch (style)
            {
                case StiPenStyle.Dash: dash = "dash"; break;
                case StiPenStyle.Dot: dash = "sysDot"; break;
                case StiPenStyle.DashDot: dash = "dashDot"; break;
                case StiPenStyle.DashDotDot: dash = "sysDashDotDot"; break;
                default: dash = "solid"; break;
            }
            var compound = style == StiPenStyle.Double ? " cmpd=\"dbl\"" : string.Empty;
            var width = (long)Math.Round(Math.Max(0.75, size * 0.72 * (style == StiPenStyle.Double ? 3 : 1)) * 12700);
            return $"<a:ln w=\"{width}\"{compound}>{Fill(color)}<a:prstDash val=\"{dash}\"/></a:ln>";
        }

        private static long Emu(double hundredthsOfInch)
        {
            return (long)Math.Round(hundredthsOfInch * 9144);
        }

        /// <summary>
        /// Returns the theme of the slides: the colors, fonts and formats that a theme must hold.
        /// </summary>
        private static string GetTheme()
        {
            string Colors(params string[] values) => string.Concat(values);
            var fills = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
            var lines = "<a:ln w=\"9525\"><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill></a:ln>";
            return "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office Theme\"><a:themeElements>" +
                "<a:clrScheme name=\"Office\">" + Colors(
                    "<a:dk1><a:sysClr val=\"windowText\" lastClr=\"000000\"/></a:dk1><a:lt1><a:sysClr val=\"window\" lastClr=\"FFFFFF\"/></a:lt1>",
                    "<a:dk2><a:srgbClr val=\"1F497D\"/></a:dk2><a:lt2><a:srgbClr val=\"EEECE1\"/></a:lt2><a:accent1><a:srgbClr val=\"4F81BD\"/></a:accent1>",
                    "<a:accent2><a:srgbClr val=\"C0504D\"/></a:accent2><a:accent3><a:srgbClr val=\"9BBB59\"/></a:accent3><a:accent4><a:srgbClr val=\"8064A2\"/></a:accent4>",
                    "<a:accent5><a:srgbClr val=\"4BACC6\"/></a:accent5><a:accent6><a:srgbClr val=\"F79646\"/></a:accent6><a:hlink><a:srgbClr val=\"0000FF\"/></a:hlink>",
                    "<a:folHlink><a:srgbClr val=\"800080\"/></a:folHlink>") + "</a:clrScheme>" +
                "<a:fontScheme name=\"Office\"><a:majorFont><a:latin typeface=\"Arial\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:majorFont>" +
                "<a:minorFont><a:latin typeface=\"Arial\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:minorFont></a:fontScheme>" +
                $"<a:fmtScheme name=\"Office\"><a:fillStyleLst>{fills}{fills}{fills}</a:fillStyleLst><a:lnStyleLst>{lines}{lines}{lines}</a:lnStyleLst>" +
                "<a:effectStyleLst><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle></a:effectStyleLst>" +
                $"<a:bgFillStyleLst>{fills}{fills}{fills}</a:bgFillStyleLst></a:fmtScheme></a:themeElements><a:objectDefaults/><a:extraClrSchemeLst/></a:theme>";
        }
        #endregion
    }
}
