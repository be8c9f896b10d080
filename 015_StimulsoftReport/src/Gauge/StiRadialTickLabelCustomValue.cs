using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// A value of a custom tick label of a round scale, with its text.
    /// </summary>
    public class StiRadialTickLabelCustomValue : StiCustomValueBase
    {
        #region Properties
        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        #endregion
        public StiRadialTickLabelCustomValue()
        {
        }

        public StiRadialTickLabelCustomValue(float value, string text)
        {
            this.Value = value;
            this.Text = text;
        }
    }
}
