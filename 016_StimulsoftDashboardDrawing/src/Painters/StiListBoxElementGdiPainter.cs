namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// The GDI painter of the list box element: it adds no overrides, so list boxes use the base painter's drawing for
    /// every state (background, title, border, and the no-result and empty-data messages), as their WPF painter does.
    /// </summary>
    public class StiListBoxElementGdiPainter : StiAtomElementGdiPainter
    {
    }
}
