namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the WPF painters of the line primitives (horizontal and vertical lines, rectangles);
    /// each draws its primitive itself.
    /// </summary>
    public abstract class StiLinePrimitiveWpfPainter : StiComponentWpfPainter
    {
    }
}
