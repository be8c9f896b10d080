/*
 * Measures, renders or paginates markdown text; every call takes a dpi, and paging also takes a
 * page height.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Base.Markdown
{
    public interface IStiMarkdownService
    {
        float MeasureHeight(string markdown, float width, float dpi);
        Image RenderToImage(string markdown, float width, float dpi);
        IList<Image> RenderToPages(string markdown, float pageWidth, float pageHeight, float dpi);
    }
}
