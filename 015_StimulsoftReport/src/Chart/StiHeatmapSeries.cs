using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The heatmap series: a cell for each value in the row of its series and the column of its argument, the deeper in color the greater.
    /// </summary>
    public class StiHeatmapSeries : StiSeries, IStiHeatmapSeries
    {
        #region Properties
        [StiSerializable]
        public Color BorderColor { get; set; } = Color.White;

        [StiSerializable]
        [DefaultValue(1)]
        public int BorderThickness { get; set; } = 1;

        [StiSerializable]
        public Color Color { get; set; } = Color.SteelBlue;

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiClusteredColumnArea);
        }

        protected override StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return new StiHeatmapSeriesCoreXF(series);
        }
    }
}
