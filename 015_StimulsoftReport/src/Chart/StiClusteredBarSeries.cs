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
    /// The bar series: a bar to the right for each value, the arguments down the area.
    /// </summary>
    public class StiClusteredBarSeries : StiClusteredColumnSeries
    {
        public override Type GetDefaultAreaType()
        {
            return typeof(StiClusteredBarArea);
        }
    }
}
