using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the labels drawn at the values of the series; each kind places them its own way.
    /// </summary>
    public abstract class StiSeriesLabels : Stimulsoft.Base.Services.StiService, IStiSeriesLabels
    {
        #region ICloneable
        public virtual object Clone()
        {
            var labels = (StiSeriesLabels)MemberwiseClone();
            labels.Brush = this.Brush?.Clone() as StiBrush;
            labels.Font = StiFontUtils.CloneFont(this.Font);
            labels.Core = new StiSeriesLabelsCoreXF(labels);
            labels.Conditions = new StiChartConditionsCollection();
            foreach (StiChartCondition condition in this.Conditions) labels.Conditions.Add((StiChartCondition)condition.Clone());
            return labels;
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiChartJsonHelper.Save(this, mode);
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public StiSeriesLabelsCoreXF Core { get; set; }

        [Browsable(false)]
        public IStiChart Chart { get; set; }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowApplyStyle { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public virtual bool Visible { get; set; } = true;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 7);

        [StiSerializable]
        public Color LabelColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.Transparent;

        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);

        [StiSerializable]
        [DefaultValue(true)]
        public bool DrawBorder { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool Antialiasing { get; set; } = true;

        [StiSerializable]
        [DefaultValue("")]
        public string Format { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiSeriesLabelsValueType.Value)]
        public StiSeriesLabelsValueType ValueType { get; set; } = StiSeriesLabelsValueType.Value;

        [StiSerializable]
        [DefaultValue(" - ")]
        public string ValueTypeSeparator { get; set; } = " - ";

        [StiSerializable]
        [DefaultValue("")]
        public string TextBefore { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string TextAfter { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the rotation of the labels in degrees.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        public float Angle { get; set; }

        /// <summary>
        /// Gets or sets the conditions of the labels: the label of a value that meets one is drawn in its color.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Editor("Stimulsoft.Report.Chart.Design.StiChartConditionsEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public StiChartConditionsCollection Conditions { get; set; } = new StiChartConditionsCollection();

        /// <summary>Gets or sets what the legend shows of a value (the designers' label settings).</summary>
        [StiSerializable]
        [DefaultValue(StiSeriesLabelsValueType.Value)]
        public StiSeriesLabelsValueType LegendValueType { get; set; } = StiSeriesLabelsValueType.Value;

        /// <summary>Gets or sets where the marker stands beside the label's text.</summary>
        [StiSerializable]
        [DefaultValue(StiMarkerAlignment.Left)]
        public StiMarkerAlignment MarkerAlignment { get; set; } = StiMarkerAlignment.Left;

        /// <summary>Gets or sets the size of the marker beside the label's text.</summary>
        [StiSerializable]
        public SizeF MarkerSize { get; set; } = new SizeF(8, 6);

        /// <summary>Gets or sets whether a marker in the series' color stands beside the label's text.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool MarkerVisible { get; set; }

        /// <summary>Gets or sets whether labels that would overlap are moved apart.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool PreventIntersection { get; set; }

        /// <summary>Gets or sets whether labels of null values are shown.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowNulls { get; set; } = true;

        /// <summary>Gets or sets whether labels of zero values are shown.</summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowZeros { get; set; } = true;

        /// <summary>Gets or sets the step between the values that get a label (0: each value).</summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int Step { get; set; }

        /// <summary>Gets or sets whether the labels take the color of their series.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool UseSeriesColor { get; set; }

        /// <summary>Gets or sets the width of a label's text (0: as wide as the text).</summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int Width { get; set; }

        /// <summary>Gets or sets whether a label's text wraps within its width.</summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool WordWrap { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the middle of the label of a value drawn in the rectangle; horizontal when the values go from
        /// left to right (bars). Null: the area's core places the label (pies).
        /// </summary>
        public virtual PointF? GetLabelPoint(RectangleF elementRect, SizeF textSize, bool horizontal, bool negative)
        {
            return new PointF(elementRect.X + elementRect.Width / 2, elementRect.Y + elementRect.Height / 2);
        }
        #endregion

        public StiSeriesLabels()
        {
            this.Core = new StiSeriesLabelsCoreXF(this);
        }
    }
}
