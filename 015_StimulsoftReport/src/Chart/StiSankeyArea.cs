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
    /// The area of the sankey series: its nodes in columns and the links between them.
    /// </summary>
    public class StiSankeyArea : StiArea, IStiSankeyArea
    {
        protected override StiAreaCoreXF CreateCore()
        {
            return new StiSankeyAreaCoreXF(this);
        }

        public override bool ColorEach { get; set; } = true;

        public override Type GetDefaultSeriesType()
        {
            return typeof(StiSankeySeries);
        }
    }
}
