using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the funnel area: the area's brush and border, and the funnel drawn in its middle.
    /// </summary>
    public class StiFunnelAreaCoreXF : StiAreaCoreXF
    {
        public override string LocalizedName => StiLocalization.Get("Chart", Area.GetType().Name);

        protected override void PrepareInfo(RectangleF rect)
        {
        }

        public override StiCellGeom Render(StiContext context, RectangleF rect)
        {
            PrepareInfo(rect);

            var geom = new StiPieAreaGeom(Area, rect);
            geom.CreateChildGeoms();

            var plot = rect;
            plot.Inflate(-4, -4);
            foreach (var group in GetSeries().GroupBy(s => s.Core.GetType()))
                group.First().Core.RenderSeries(context, plot, geom, group.ToArray());

            return geom;
        }

        public StiFunnelAreaCoreXF(IStiArea area) : base(area)
        {
        }
    }
}
