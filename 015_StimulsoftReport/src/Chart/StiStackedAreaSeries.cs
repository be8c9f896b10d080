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
    /// The stacked area series: the room between its line and the line below filled.
    /// </summary>
    public class StiStackedAreaSeries : StiStackedLineSeries, IStiStackedAreaSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiStackedAreaSeries)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            obj.BrushNegative = this.BrushNegative?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Gainsboro);

        [StiSerializable]
        [DefaultValue(false)]
        public bool AllowApplyBrushNegative { get; set; }

        [StiSerializable]
        public StiBrush BrushNegative { get; set; } = new StiSolidBrush(Color.Firebrick);

        #endregion
    }
}
