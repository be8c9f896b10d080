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
    /// The axis of the values, at the left of the area (at its bottom for bars).
    /// </summary>
    public class StiYAxis : StiAxis, IStiYAxis
    {
        [Browsable(false)]
        public bool IsDefault => Visible && Range.IsDefault && string.IsNullOrEmpty(Title.Text);

        #region Properties
        [StiSerializable]
        [DefaultValue(StiShowYAxis.Both)]
        public StiShowYAxis ShowYAxis { get; set; } = StiShowYAxis.Both;

        #endregion
    }
}
