namespace Stimulsoft.Report.Markdown.Rendering;

public static class StiRenderBackend
{
    /// <summary>
    /// Measurement always uses a GDI context created without a Graphics.
    /// </summary>
    public static IStiRenderContext CreateMeasureContext()
    {
        return new StiGdiRenderContext();
    }
}
