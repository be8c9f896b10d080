namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// Optional capability: the calls bracket the text drawn for one link span.
/// </summary>
public interface IStiRenderContextRunLinks
{
    void BeginLink(string href, string? title);

    void EndLink();
}
