namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// Optional capability for a context that records a clickable link rectangle.
/// </summary>
public interface IStiRenderContextLinks
{
    void DrawLink(string href, string title, float x, float y, float w, float h);
}
