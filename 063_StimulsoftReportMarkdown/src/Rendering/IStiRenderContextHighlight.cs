/*
 * Optional capability: the context draws highlight itself and returns true, otherwise the caller
 * fills a rectangle.
 */
using System.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

public interface IStiRenderContextHighlight
{
    bool DrawHighlight(Color color);
}
