using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the title of the chart in its rectangle, aligned as the title says.
    /// </summary>
    public class StiChartTitleGeom : StiCellGeom
    {
        public IStiChartTitle Title { get; }

        public override void Draw(StiContext context)
        {
            var sf = context.GetGenericStringFormat();
            sf.Alignment = Title.Alignment;
            sf.LineAlignment = StringAlignment.Center;
            context.DrawString(Title.Text, new StiFontGeom(Title.Font), Title.Brush, ClientRectangle, sf);
        }

        public StiChartTitleGeom(IStiChartTitle title, RectangleF clientRectangle) : base(clientRectangle)
        {
            this.Title = title;
        }
    }
}
