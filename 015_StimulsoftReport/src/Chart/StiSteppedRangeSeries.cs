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
    /// The range series with steps.
    /// </summary>
    public class StiSteppedRangeSeries : StiRangeSeries, IStiSteppedRangeSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool PointAtCenter { get; set; }

        #endregion
    }
}
