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
    /// A constant line of the chart: a line across the area at a value of the value axis (horizontal) or at an argument (vertical), with its title.
    /// </summary>
    public class StiConstantLines : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            var obj = (StiConstantLines)MemberwiseClone();
            obj.Font = StiFontUtils.CloneFont(this.Font);
            return obj;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return Stimulsoft.Report.Chart.StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            Stimulsoft.Report.Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Antialiasing { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiTextPosition.LeftTop)]
        public StiTextPosition Position { get; set; } = StiTextPosition.LeftTop;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 7);

        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(true)]
        public bool TitleVisible { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiOrientation.Horizontal)]
        public StiOrientation Orientation { get; set; } = StiOrientation.Horizontal;

        [StiSerializable]
        [DefaultValue(1f)]
        public float LineWidth { get; set; } = 1f;

        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        public StiPenStyle LineStyle { get; set; } = StiPenStyle.Solid;

        [StiSerializable]
        public Color LineColor { get; set; } = Color.Black;

        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowInLegend { get; set; } = true;

        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowBehind { get; set; }

        [StiSerializable]
        [DefaultValue("1")]
        public string AxisValue { get; set; } = "1";

        [StiSerializable]
        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        #endregion

        #region enums
        public enum StiTextPosition
        {
            LeftTop,
            LeftBottom,
            CenterTop,
            CenterBottom,
            RightTop,
            RightBottom
        }

        public enum StiOrientation
        {
            Horizontal,
            Vertical,
            HorizontalRight
        }
        #endregion
    }
}
