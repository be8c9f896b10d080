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
    /// The stepped area series: the room under its steps filled.
    /// </summary>
    public class StiSteppedAreaSeries : StiAreaSeries, IStiSteppedAreaSeries
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool PointAtCenter { get; set; }

        #endregion
    }
}
