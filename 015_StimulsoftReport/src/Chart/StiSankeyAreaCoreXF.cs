/*
 * Draws a Sankey chart area. Render wraps the target rectangle in a pie-area geometry, collects
 * the area's series, and hands the first Sankey series to that series' own core, which draws into
 * the shared geometry. Any other series are not drawn.
 */
using System.Drawing;
using System.Collections.Generic;
using Stimulsoft.Base.Context;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    public class StiSankeyAreaCoreXF : StiAreaCoreXF
    {
        #region Properties
        public override string LocalizedName => StiLocalization.Get("Chart", "Sankey");
        #endregion

        public override int Position => 150;

        public override StiCellGeom Render(StiContext context, RectangleF rect)
        {
            var geom = new StiPieAreaGeom(this.Area, rect);

            var series = this.GetSeries();
            this.RenderSeries(context, rect, geom, series);

            return geom;
        }

        public void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, List<IStiSeries> seriesCollection)
        {
            foreach (var series in seriesCollection)
            {
                if (series is IStiSankeySeries)
                {
                    series.Core.RenderSeries(context, rect, geom, new IStiSeries[] { series });
                    // Stops after the first match, so at most one Sankey series is rendered even
                    // when several exist.
                    return;
                }
            }
        }

        /// <summary>
        /// Left empty, so no area information is computed before rendering.
        /// </summary>
        protected override void PrepareInfo(RectangleF rect)
        {
        }

        public StiSankeyAreaCoreXF(IStiArea area)
            : base(area)
        {
        }
    }
}
