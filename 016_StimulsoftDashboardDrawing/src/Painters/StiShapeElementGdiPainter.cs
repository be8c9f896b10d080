/*
 * Shape elements reuse the atom painter unchanged and add no members.
 */
namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiShapeElementGdiPainter : StiAtomElementGdiPainter
    {
    }
}
