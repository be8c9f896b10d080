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
    /// The axis of the arguments, at the bottom of the area (at its left for bars).
    /// </summary>
    public class StiXAxis : StiAxis, IStiXAxis
    {
        #region ICloneable
        public override object Clone()
        {
            var obj = (StiXAxis)base.Clone();
            obj.DateTimeStep = this.DateTimeStep?.Clone() as IStiAxisDateTimeStep;
            return obj;
        }
        #endregion

        [Browsable(false)]
        public bool IsDefault => Visible && Range.IsDefault && string.IsNullOrEmpty(Title.Text);

        #region Properties
        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowEdgeValues { get; set; }

        [StiSerializable]
        [DefaultValue(StiShowXAxis.Both)]
        public StiShowXAxis ShowXAxis { get; set; } = StiShowXAxis.Both;

        [StiSerializable(StiSerializationVisibility.Class)]
        public IStiAxisDateTimeStep DateTimeStep { get; set; } = new StiAxisDateTimeStep();

        #endregion
    }
}
