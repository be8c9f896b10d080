using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of a chart area: it holds the area it is made for and draws it. Each kind
    /// of area has its own core, which lays out the area and makes its cell geom.
    /// </summary>
    public abstract class StiAreaCoreXF
    {
        #region Properties
        public IStiArea Area { get; set; }

        /// <summary>
        /// The name of the area kind shown to the user.
        /// </summary>
        public abstract string LocalizedName { get; }

        /// <summary>
        /// The sort position of the area kind among the chart types.
        /// </summary>
        public virtual int Position => 0;
        #endregion

        #region Methods
        public void ApplyStyle(IStiChartStyle style)
        {
            (this.Area as StiArea)?.ApplyStyle(style);
        }

        /// <summary>
        /// Whether the series labels of the given type fit the area (as its area says).
        /// </summary>
        public bool CheckInLabelsTypes(System.Type type)
        {
            return this.Area != null && this.Area.CheckInLabelsTypes(type);
        }

        /// <summary>
        /// The series of the area's chart, in the chart's order.
        /// </summary>
        public List<IStiSeries> GetSeries()
        {
            var list = new List<IStiSeries>();

            var chartSeries = this.Area.Chart?.Series;
            if (chartSeries == null)
                return list;

            foreach (var series in chartSeries)
            {
                if (series is IStiSeries stiSeries)
                    list.Add(stiSeries);
            }

            return list;
        }

        /// <summary>
        /// Lays out the area (its axes and other parts) in rect before the series are drawn.
        /// </summary>
        protected abstract void PrepareInfo(RectangleF rect);

        /// <summary>
        /// Makes the cell geom of the area in rect, with the geoms of its series as children.
        /// </summary>
        public abstract StiCellGeom Render(StiContext context, RectangleF rect);
        #endregion

        public StiAreaCoreXF(IStiArea area)
        {
            this.Area = area;
        }
    }
}
