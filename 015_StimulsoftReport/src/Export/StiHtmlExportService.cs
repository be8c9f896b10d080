#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The export of a rendered report to HTML. Each page is a block of the size of the page; its
    /// components are the cells of a table made of their edges (Table), or absolutely placed divs
    /// or spans (Div, Span). Texts keep their fonts, colors, alignment and borders, rich texts
    /// their formatting; the other components are the images that their Gdi painters draw. The
    /// HTML5 and MHT exports write through it.
    /// </summary>
    public partial class StiHtmlExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Html;

        public override string DefaultExtension => "html";

        public override string GroupCategory => "Web";

        public override int Position => 20;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeHtmlFile");

        public override string GetFilter()
        {
            return GetFileFilter("HtmlFiles", "*.html;*.htm");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportHtml(report, stream, settings as StiHtmlExportSettings ?? new StiHtmlExportSettings());
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether a whole document is written (else the pages only).
        /// </summary>
        public bool RenderAsDocument { get; set; } = true;

        /// <summary>
        /// Gets or sets the styles (StiCellStyle) that the pages use; several exports that share
        /// the list write each style once.
        /// </summary>
        public ArrayList Styles { get; set; } = new ArrayList();

        /// <summary>
        /// Gets or sets whether the styles and images are cleared when the export ends.
        /// </summary>
        public bool ClearOnFinish { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the style sheet is written in the document.
        /// </summary>
        public bool RenderStyles { get; set; } = true;

        /// <summary>
        /// Gets or sets the writer of the markup.
        /// </summary>
        public StiHtmlTextWriter HtmlWriter { get; set; }

        /// <summary>
        /// Gets the renderer of the tables of the Table mode.
        /// </summary>
        public StiHtmlTableRender TableRender { get; private set; }

        /// <summary>
        /// Gets or sets the host that gives the addresses of the images; by default data URIs, or
        /// the files of the archive.
        /// </summary>
        public StiHtmlImageHost ImageHost { get; set; }

        /// <summary>
        /// Gets the settings of the running export.
        /// </summary>
        internal StiHtmlExportSettings Settings { get; private set; }

        private double Zoom => Settings.Zoom > 0 ? Settings.Zoom : 1;
        #endregion

        #region Fields
        private List<KeyValuePair<string, byte[]>> imageFiles;
        private bool isHtml5;
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as HTML, in the encoding of
        /// the settings (or as a zip archive of the document and its images with CompressToArchive).
        /// </summary>
        public void ExportHtml(StiReport report, Stream stream, StiHtmlExportSettings settings)
        {
            ExportHtml(report, stream, settings, false, null);
        }

        /// <summary>
        /// Exports the pages; html5 writes an HTML5 document of divs; images, when given, takes the
        /// images (name and bytes) that the document names instead of data URIs.
        /// </summary>
        internal void ExportHtml(StiReport report, Stream stream, StiHtmlExportSettings settings, bool html5, List<KeyValuePair<string, byte[]>> images)
        {
            var pages = StartExport(report, settings.PageRange);
            var ownImageHost = ImageHost == null;
            try
            {
                this.Settings = settings;
                this.isHtml5 = html5;
                this.imageFiles = images ?? (settings.CompressToArchive && !settings.UseEmbeddedImages ? new List<KeyValuePair<string, byte[]>>() : null);
                if (ownImageHost) ImageHost = new StiHtmlImageHost(this);

                var text = RenderDocument(report, pages);
                var encoding = settings.Encoding ?? Encoding.UTF8;

                if (settings.CompressToArchive && images == null)
                {
                    using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                    {
                        WriteEntry(archive, GetFileName(report) + "." + (html5 ? "html" : DefaultExtension), encoding.GetPreamble().Concat(encoding.GetBytes(text)).ToArray());
                        if (imageFiles != null)
                            foreach (var file in imageFiles) WriteEntry(archive, file.Key, file.Value);
                    }
                }
                else
                {
                    var writer = new StreamWriter(stream, encoding, 1024, true);
                    writer.Write(text);
                    writer.Flush();
                }
            }
            finally
            {
                if (ownImageHost) ImageHost = null;
                if (ClearOnFinish) Clear();
                this.imageFiles = null;
                FinishExport(report);
            }
        }

        private static void WriteEntry(ZipArchive archive, string name, byte[] bytes)
        {
            using (var entryStream = archive.CreateEntry(name).Open())
                entryStream.Write(bytes, 0, bytes.Length);
        }

        internal static string GetFileName(StiReport report)
        {
            var name = !string.IsNullOrWhiteSpace(report.ReportAlias) ? report.ReportAlias : report.ReportName;
            foreach (var ch in Path.GetInvalidFileNameChars())
                name = name?.Replace(ch, '_');
            return string.IsNullOrWhiteSpace(name) ? "Report" : name;
        }

        /// <summary>
        /// Clears the styles and the table renderer of the exports done so far.
        /// </summary>
        public void Clear()
        {
            Styles.Clear();
            TableRender = null;
        }

        /// <summary>
        /// Returns the script that animates the vector charts of the exports done so far. This export draws every chart
        /// as an image (whatever the settings' ChartType asks), so there is no such script: the answer is empty.
        /// </summary>
        public string GetChartScript()
        {
            return string.Empty;
        }

        /// <summary>
        /// Adds the image to the files of the archive and returns its name; null when the images
        /// stand in the document.
        /// </summary>
        internal string AddImageFile(byte[] bytes, string mimeType)
        {
            if (imageFiles == null) return null;

            var name = $"image{imageFiles.Count + 1}.{mimeType.Substring(mimeType.IndexOf('/') + 1).Replace("jpeg", "jpg")}";
            imageFiles.Add(new KeyValuePair<string, byte[]>(name, bytes));
            return name;
        }

        private string RenderDocument(StiReport report, List<StiPage> pages)
        {
            // The pages first: they collect the styles that the head names.
            var pagesWriter = new StringWriter();
            HtmlWriter = new StiHtmlTextWriter(pagesWriter);
            if (TableRender == null) TableRender = new StiHtmlTableRender(this);

            var bookmarks = new List<KeyValuePair<string, string>>();
            var mode = Settings.ExportBookmarksMode;
            if (mode != StiHtmlExportBookmarksMode.BookmarksOnly)
            {
                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    RenderPage(pages[index], index == pages.Count - 1, bookmarks);
                }
            }
            else
            {
                foreach (var page in pages)
                    foreach (var comp in StiExportHelper.GetComponents(page))
                        if (comp.BookmarkValue != null) bookmarks.Add(new KeyValuePair<string, string>(GetAnchor(bookmarks.Count), comp.BookmarkValue.ToString()));
            }
            HtmlWriter.Flush();

            var hasBookmarks = bookmarks.Count > 0 && mode != StiHtmlExportBookmarksMode.ReportOnly;
            var documentWriter = new StringWriter();
            HtmlWriter = new StiHtmlTextWriter(documentWriter);
            if (RenderAsDocument)
            {
                HtmlWriter.Write(isHtml5
                    ? "<!DOCTYPE html>"
                    : "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
                HtmlWriter.WriteLine();
                HtmlWriter.WriteLine(isHtml5 ? "<html>" : "<html xmlns=\"http://www.w3.org/1999/xhtml\">");
                HtmlWriter.WriteLine("<head>");
                HtmlWriter.WriteLine($"<meta http-equiv=\"Content-Type\" content=\"text/html; charset={(Settings.Encoding ?? Encoding.UTF8).WebName}\" />");
                HtmlWriter.WriteLine($"<title>{HttpUtility.HtmlEncode(GetFileName(report))}</title>");
                if (RenderStyles) TableRender.RenderStylesTable(false, hasBookmarks, mode == StiHtmlExportBookmarksMode.BookmarksOnly);
                HtmlWriter.WriteLine("</head>");
                HtmlWriter.WriteLine("<body>");
            }
            else if (RenderStyles)
            {
                TableRender.RenderStylesTable(false, hasBookmarks, mode == StiHtmlExportBookmarksMode.BookmarksOnly);
            }

            if (hasBookmarks)
            {
                HtmlWriter.WriteLine($"<div class=\"stiBookmarks\"><ul>");
                foreach (var bookmark in bookmarks)
                    HtmlWriter.WriteLine($"<li><a href=\"#{bookmark.Key}\">{HttpUtility.HtmlEncode(bookmark.Value)}</a></li>");
                HtmlWriter.WriteLine("</ul></div>");
            }

            if (mode != StiHtmlExportBookmarksMode.BookmarksOnly)
            {
                HtmlWriter.WriteLine(hasBookmarks ? "<div class=\"stiReport\" style=\"margin-left:" + Px(Settings.BookmarksTreeWidth) + "\">" : "<div class=\"stiReport\">");
                HtmlWriter.Write(pagesWriter.ToString());
                HtmlWriter.WriteLine("</div>");
            }

            if (RenderAsDocument)
            {
                HtmlWriter.WriteLine("</body>");
                HtmlWriter.WriteLine("</html>");
            }
            HtmlWriter.Flush();
            return documentWriter.ToString();
        }

        private static string GetAnchor(int index)
        {
            return "bookmark" + (index + 1);
        }

        /// <summary>
        /// Writes the page: a block of the size of the page (or down to its last component with
        /// RemoveEmptySpaceAtBottom) holding the area inside the margins.
        /// </summary>
        private void RenderPage(StiPage page, bool isLast, List<KeyValuePair<string, string>> bookmarks)
        {
            var zoom = Zoom;
            var margins = StiExportHelper.GetMargins(page);
            var size = StiExportHelper.GetContentSize(page);
            var components = StiExportHelper.GetComponents(page);

            var height = size.Height;
            if (Settings.RemoveEmptySpaceAtBottom)
                height = components.Count == 0 ? 0 : Math.Min(height, components.Max(c => StiExportHelper.GetRect(c).Bottom));

            var pageStyle = new StringBuilder();
            pageStyle.Append("position:relative;overflow:hidden;");
            pageStyle.Append($"width:{Px((margins.Left + size.Width + margins.Right) * zoom)};");
            pageStyle.Append($"height:{Px((margins.Top + height + margins.Bottom) * zoom)};");
            var background = StiBrush.ToColor(page.Brush);
            pageStyle.Append($"background-color:{FormatColor(background.A == 0 ? Color.White : background)};");
            switch (Settings.PageHorAlignment)
            {
                case StiHorAlignment.Center: pageStyle.Append("margin-left:auto;margin-right:auto;"); break;
                case StiHorAlignment.Right: pageStyle.Append("margin-left:auto;"); break;
            }
            if (!Settings.ContinuousPages)
                pageStyle.Append("margin-top:10px;margin-bottom:10px;box-shadow:0 0 4px #888;");
            if (Settings.AddPageBreaks && !isLast)
                pageStyle.Append("page-break-after:always;");

            HtmlWriter.WriteLine($"<div class=\"stiPage\" style=\"{pageStyle}\">");
            HtmlWriter.WriteLine($"<div style=\"position:absolute;left:{Px(margins.Left * zoom)};top:{Px(margins.Top * zoom)};width:{Px(size.Width * zoom)};height:{Px(height * zoom)};\">");

            foreach (var comp in components)
            {
                if (comp.BookmarkValue != null)
                    bookmarks.Add(new KeyValuePair<string, string>(GetAnchor(bookmarks.Count), comp.BookmarkValue.ToString()));
            }

            if (Settings.ExportMode == StiHtmlExportMode.Table && !isHtml5)
                TableRender.RenderTable(components.Where(IsVisible).ToList(), size.Width, height, bookmarks);
            else
                RenderPositioned(components.Where(IsVisible).ToList(), height, bookmarks);

            HtmlWriter.WriteLine("</div>");
            HtmlWriter.WriteLine("</div>");
        }

        /// <summary>
        /// Returns whether the component shows anything: a container shows its background or border
        /// only.
        /// </summary>
        private static bool IsVisible(StiComponent comp)
        {
            if (!(comp is StiContainer)) return true;

            var border = StiExportHelper.GetBorder(comp);
            return StiExportHelper.GetBackColor(comp).A > 0 || (border != null && border.Style != StiPenStyle.None && border.Side != StiBorderSides.None);
        }

        /// <summary>
        /// Writes the components as absolutely placed divs (or spans), in the order of painting.
        /// </summary>
        private void RenderPositioned(List<StiComponent> components, double height, List<KeyValuePair<string, string>> bookmarks)
        {
            var zoom = Zoom;
            var tag = Settings.ExportMode == StiHtmlExportMode.Span && !isHtml5 ? "span" : "div";
            foreach (var comp in components)
            {
                var rect = StiExportHelper.GetRect(comp);
                if (rect.Top >= height || rect.Width <= 0 || rect.Height <= 0) continue;

                var position = $"position:absolute;box-sizing:border-box;overflow:hidden;left:{Px(rect.Left * zoom)};top:{Px(rect.Top * zoom)};width:{Px(rect.Width * zoom)};height:{Px(rect.Height * zoom)};"
                    + (tag == "span" ? "display:block;" : string.Empty);
                var css = GetCss(comp, StiBorderSides.All, tag == "div");

                HtmlWriter.Write($"<{tag}{GetStyleAttribute(css, position)}>");
                RenderContent(comp, rect.Width, rect.Height, bookmarks);
                HtmlWriter.WriteLine($"</{tag}>");
            }
        }

        /// <summary>
        /// Returns the class attribute of the style of the CSS (kept in Styles) and the style
        /// attribute of the inline CSS; without a styles table all CSS stands in the style attribute.
        /// </summary>
        internal string GetStyleAttribute(string css, string inlineCss)
        {
            if (string.IsNullOrEmpty(css))
                return string.IsNullOrEmpty(inlineCss) ? string.Empty : $" style=\"{inlineCss}\"";

            if (!Settings.UseStylesTable)
                return $" style=\"{inlineCss}{css}\"";

            var style = Styles.OfType<StiCellStyle>().FirstOrDefault(s => s.Css == css);
            if (style == null)
            {
                style = new StiCellStyle("s" + (Styles.Count + 1), css);
                Styles.Add(style);
            }
            return string.IsNullOrEmpty(inlineCss) ? $" class=\"{style.Name}\"" : $" class=\"{style.Name}\" style=\"{inlineCss}\"";
        }

        /// <summary>
        /// Returns the CSS of the component: its background, the sides of its border that the cell
        /// shows, and for texts the font, color, alignment, wrapping and margins. With flex the
        /// vertical alignment is given by a column flex box (divs), else by vertical-align (cells).
        /// </summary>
        internal string GetCss(StiComponent comp, StiBorderSides sides, bool flex)
        {
            var zoom = Zoom;
            var css = new StringBuilder();

            var back = StiExportHelper.GetBackColor(comp);
            if (back.A > 0) css.Append($"background-color:{FormatColor(back)};");

            var border = StiExportHelper.GetBorder(comp);
            if (border is StiAdvancedBorder advanced)
            {
                AppendBorderSide(css, "left", sides, StiBorderSides.Left, advanced.LeftSide.Color, advanced.LeftSide.Size, advanced.LeftSide.Style);
                AppendBorderSide(css, "top", sides, StiBorderSides.Top, advanced.TopSide.Color, advanced.TopSide.Size, advanced.TopSide.Style);
                AppendBorderSide(css, "right", sides, StiBorderSides.Right, advanced.RightSide.Color, advanced.RightSide.Size, advanced.RightSide.Style);
                AppendBorderSide(css, "bottom", sides, StiBorderSides.Bottom, advanced.BottomSide.Color, advanced.BottomSide.Size, advanced.BottomSide.Style);
            }
            else if (border != null)
            {
                foreach (var side in new[] { StiBorderSides.Left, StiBorderSides.Top, StiBorderSides.Right, StiBorderSides.Bottom })
                {
                    if ((border.Side & side) > 0)
                        AppendBorderSide(css, side.ToString().ToLowerInvariant(), sides, side, border.Color, border.Size, border.Style);
                }
            }

            if (comp is StiText text && !text.IsExportAsImage(StiExportFormat.Html))
            {
                var font = text.Font;
                if (font != null)
                {
                    css.Append($"font-family:'{(font.OriginalFontName ?? font.FontFamily.Name).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\22 ").Replace("<", "\\3C ")}';");
                    css.Append($"font-size:{Px(font.SizeInPoints * 100 / 72 * zoom)};");
                    if (font.Bold) css.Append("font-weight:bold;");
                    if (font.Italic) css.Append("font-style:italic;");
                    if (font.Underline || font.Strikeout)
                        css.Append($"text-decoration:{(font.Underline ? "underline " : "")}{(font.Strikeout ? "line-through" : "")};".Replace(" ;", ";"));
                }
                css.Append($"color:{FormatColor(StiBrush.ToColor(text.TextBrush))};");

                switch (text.HorAlignment)
                {
                    case StiTextHorAlignment.Center: css.Append("text-align:center;"); break;
                    case StiTextHorAlignment.Right: css.Append("text-align:right;"); break;
                    case StiTextHorAlignment.Width: css.Append("text-align:justify;"); break;
                }

                if (flex)
                {
                    css.Append("display:flex;flex-direction:column;");
                    if (text.VertAlignment == StiVertAlignment.Center) css.Append("justify-content:center;");
                    else if (text.VertAlignment == StiVertAlignment.Bottom) css.Append("justify-content:flex-end;");
                }
                else
                {
                    css.Append(text.VertAlignment == StiVertAlignment.Center ? "vertical-align:middle;"
                        : text.VertAlignment == StiVertAlignment.Bottom ? "vertical-align:bottom;" : "vertical-align:top;");
                }

                css.Append(text.WordWrap ? "white-space:pre-wrap;" : "white-space:pre;");

                var margins = text.Margins;
                if (margins != null && !margins.IsEmpty)
                {
                    var unit = text.Page.Unit;
                    css.Append($"padding:{Px(unit.ConvertToHInches(margins.Top) * zoom)} {Px(unit.ConvertToHInches(margins.Right) * zoom)} {Px(unit.ConvertToHInches(margins.Bottom) * zoom)} {Px(unit.ConvertToHInches(margins.Left) * zoom)};");
                }
            }
            return css.ToString();
        }

        private void AppendBorderSide(StringBuilder css, string name, StiBorderSides shown, StiBorderSides side, Color color, double size, StiPenStyle style)
        {
            if ((shown & side) == 0 || style == StiPenStyle.None || color.A == 0) return;

            string line;
            switch (style)
            {
                case StiPenStyle.Dash:
                case StiPenStyle.DashDot:
                case StiPenStyle.DashDotDot: line = "dashed"; break;
                case StiPenStyle.Dot: line = "dotted"; break;
                case StiPenStyle.Double: line = "double"; break;
                default: line = "solid"; break;
            }
            var width = Math.Max(1, size * Zoom) * (style == StiPenStyle.Double ? 3 : 1);
            css.Append($"border-{name}:{Px(width)} {line} {FormatColor(color)};");
        }

        /// <summary>
        /// Writes what the component shows in a box of the width and height (hundredths of an
        /// inch): the anchor of its bookmark, its text, rich text or image, in the link of its
        /// hyperlink.
        /// </summary>
        internal void RenderContent(StiComponent comp, double width, double height, List<KeyValuePair<string, string>> bookmarks)
        {
            if (comp.BookmarkValue != null)
            {
                var index = bookmarks.FindIndex(b => b.Value == comp.BookmarkValue.ToString());
                if (index >= 0) HtmlWriter.Write($"<a name=\"{bookmarks[index].Key}\"></a>");
            }

            if (comp is StiContainer) return;

            var hyperlink = comp.HyperlinkValue?.ToString();
            var hasLink = !string.IsNullOrWhiteSpace(hyperlink) && !hyperlink.TrimStart().StartsWith("javascript:", StringComparison.OrdinalIgnoreCase);
            if (hasLink) HtmlWriter.Write($"<a href=\"{HttpUtility.HtmlAttributeEncode(hyperlink)}\">");

            if (comp is StiText text && !text.IsExportAsImage(StiExportFormat.Html))
            {
                var value = text.GetTextValue() ?? string.Empty;
                HtmlWriter.Write(text.AllowHtmlTags ? value.Replace("\r\n", "<br />").Replace("\n", "<br />") : HttpUtility.HtmlEncode(value));
            }
            else if (comp is StiRichText richText && !richText.IsExportAsImage(StiExportFormat.Html))
            {
                var rtf = richText.GetTextValue() ?? string.Empty;
                HtmlWriter.Write(rtf.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal) ? RtfPipe.Rtf.ToHtml(rtf) : HttpUtility.HtmlEncode(rtf));
            }
            else
            {
                var zoom = (float)(Zoom * Settings.ImageResolution / 100);
                var painter = StiPainter.GetPainter(comp.GetType(), StiGuiMode.Gdi);
                using (var image = painter.GetImage(comp, ref zoom, StiExportFormat.Html) as Bitmap)
                {
                    if (image != null)
                        HtmlWriter.Write($"<img src=\"{ImageHost.GetImageString(image)}\" style=\"width:{Px(width * Zoom)};height:{Px(height * Zoom)};border:0;display:block;\" alt=\"\" />");
                }
            }

            if (hasLink) HtmlWriter.Write("</a>");
        }

        internal static string Px(double value)
        {
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture) + "px";
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Gives the CSS form of a color: #RRGGBB when opaque, otherwise rgba(r,g,b,a) with the alpha from 0 to 1.
        /// </summary>
        public static string FormatColor(Color color)
        {
            if (color.A == 255)
                return $"#{color.R:X2}{color.G:X2}{color.B:X2}";

            var alpha = (color.A / 255d).ToString("0.###", CultureInfo.InvariantCulture);
            return $"rgba({color.R},{color.G},{color.B},{alpha})";
        }
        #endregion
    }
}
