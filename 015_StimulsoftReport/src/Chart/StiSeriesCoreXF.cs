using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of a series: it holds the series it is made for and draws it. Each kind
    /// of series has its own core, which adds the element geoms of the series to the area geom.
    /// </summary>
    public abstract class StiSeriesCoreXF
    {
        #region Properties
        public IStiSeries Series { get; set; }

        /// <summary>
        /// The name of the series kind shown to the user.
        /// </summary>
        public abstract string LocalizedName { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the geoms of the series in seriesArray to geom, laid out in rect.
        /// </summary>
        public abstract void RenderSeries(StiContext context, RectangleF rect, StiAreaGeom geom, IStiSeries[] seriesArray);
        #endregion

        public StiSeriesCoreXF(IStiSeries series)
        {
            this.Series = series;
        }
    }
}
