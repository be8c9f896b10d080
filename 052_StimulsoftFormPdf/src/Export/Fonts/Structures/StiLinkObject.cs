/*
 * Holds a link's rectangle, source page, destination page and Y, and its link string.
 */
namespace Stimulsoft.Form.Pdf.Export.Fonts.Structures
{
    internal struct StiLinkObject
    {
        internal double X, Y, Width, Height;
        internal int Page, DestPage;
        internal double DestY;
        internal string Link;
    }
}
