/*
 * Vertical text placement choices; the button caption is drawn with Top.
 */
namespace Stimulsoft.Form.Pdf.Export.Utils
{
    internal enum StiVertAlignment
    {
        Top,
        Center,
        Bottom
    }
}
