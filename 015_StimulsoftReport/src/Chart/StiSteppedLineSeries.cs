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
    /// The stepped line series: a level line at each value, stepping to the next.
    /// </summary>
    public class StiSteppedLineSeries : StiLineSeries, IStiSteppedLineSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool PointAtCenter { get; set; }

        #endregion
    }
}
