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
    /// The radar area series: the room inside its line filled.
    /// </summary>
    public class StiRadarAreaSeries : StiRadarLineSeries, IStiRadarAreaSeries
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiRadarAreaSeries)base.Clone();
            obj.Brush = this.Brush?.Clone() as StiBrush;
            return obj;
        }
        #endregion

        #region Properties
        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Gainsboro);

        #endregion
        public override Type GetDefaultAreaType()
        {
            return typeof(StiRadarAreaArea);
        }
    }
}
