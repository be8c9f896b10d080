/*
 * Reuses the pie area geometry unchanged, passing the area and client rectangle straight to the
 * base constructor.
 */
using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    public class StiSunburstAreaGeom : StiPieAreaGeom
    {
        public StiSunburstAreaGeom(IStiArea area, RectangleF clientRectangle) : base(area, clientRectangle)
        {
        }
    }
}
