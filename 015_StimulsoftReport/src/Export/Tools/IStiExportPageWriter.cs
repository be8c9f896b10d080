#region Using directives
using System.Drawing;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A page of a vector export (PDF, XPS) that the components are drawn onto, in hundredths of an
    /// inch from the top left corner of the area inside the margins of the page.
    /// </summary>
    internal interface IStiExportPageWriter : IStiExportGeomWriter
    {
        void FillRect(RectangleF rect, Color color);

        void StrokeLine(double x1, double y1, double x2, double y2, Color color, double width, StiPenStyle style);

        void DrawBorder(StiBorder border, RectangleF rect);

        void DrawText(string text, Font font, Color color, RectangleF rect, StringAlignment horAlignment, StringAlignment vertAlignment, bool wordWrap, float angle);
    }
}
