using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Gauge.Collections;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The gauge component: its scales (round or straight), each with its elements (ticks, labels, needles, bars,
    /// markers, ranges), drawn at the values that the expressions of the elements give when the report renders.
    /// </summary>
    [StiToolbox(true)]
    [StiDesigner("Stimulsoft.Gauge.Design.StiGaugeDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfGaugeDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiGaugeGdiPainter))]
    [Engine.StiV2Builder(typeof(Engine.StiGaugeV2Builder))]
    public class StiGauge :
        StiComponent,
        IStiBorder,
        IStiBrush,
        IStiExportImageExtended
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var gauge = (StiGauge)base.Clone(cloneProperties);

            gauge.Brush = this.Brush?.Clone() as StiBrush;
            gauge.Border = this.Border?.Clone() as StiBorder;
            gauge.Style = this.Style?.Clone() as IStiGaugeStyle;
            gauge.Scales = new StiScaleCollection();
            foreach (StiScaleBase scale in this.Scales)
                gauge.Scales.Add((StiScaleBase)scale.Clone());

            return gauge;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            foreach (var property in Chart.StiChartJsonHelper.Save(this, mode).Properties())
                if (property.Name != "Ident" && jObject[property.Name] == null) jObject.Add(property);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region IStiBorder, IStiBrush
        [StiSerializable]
        [StiCategory("Appearance")]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable]
        [StiCategory("Appearance")]
        public virtual StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);
        #endregion

        #region Properties
        private StiScaleCollection scales;
        /// <summary>
        /// Gets or sets the scales of the gauge; each knows the gauge it belongs to.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Gauge")]
        public StiScaleCollection Scales
        {
            get
            {
                return scales;
            }
            set
            {
                scales = value ?? new StiScaleCollection();
                scales.Gauge = this;
                foreach (StiScaleBase scale in scales)
                    scale.Gauge = this;
            }
        }

        /// <summary>
        /// Gets or sets the kind of the gauge of the second version.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiGaugeType.FullCircular)]
        [StiCategory("Gauge")]
        public StiGaugeType Type { get; set; } = StiGaugeType.FullCircular;

        [StiSerializable]
        [DefaultValue(StiScaleMode.V1)]
        [StiCategory("Gauge")]
        public StiScaleMode Mode { get; set; } = StiScaleMode.V1;

        /// <summary>
        /// Gets or sets how the scales of a gauge of the second version get their range: from the values (Auto)
        /// or from Minimum and Maximum (Custom).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiGaugeCalculationMode.Auto)]
        [StiCategory("Gauge")]
        public StiGaugeCalculationMode CalculationMode { get; set; } = StiGaugeCalculationMode.Auto;

        [StiSerializable]
        [StiCategory("Gauge")]
        public decimal Minimum { get; set; }

        [StiSerializable]
        [StiCategory("Gauge")]
        public decimal Maximum { get; set; } = 100;

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Appearance")]
        public bool AllowApplyStyle { get; set; } = true;

        /// <summary>
        /// Gets or sets whether a viewer draws the gauge with its animation.
        /// </summary>
        [Browsable(false)]
        public bool IsAnimation { get; set; }

        /// <summary>
        /// Gets or sets the context painter that a viewer draws the gauge with.
        /// </summary>
        [Browsable(false)]
        public StiGaugeContextPainter Painter { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        public string CustomStyleName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the built-in style of the gauge (StiGaugeStyleXF25…); ApplyStyle gives the gauge its colors.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [DefaultValue(null)]
        [StiCategory("Appearance")]
        public IStiGaugeStyle Style { get; set; }

        /// <summary>
        /// The animations of the gauge's last drawing, from which the next drawing animates.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.List<Stimulsoft.Base.Context.Animation.StiAnimation> PreviousAnimations { get; set; } =
            new System.Collections.Generic.List<Stimulsoft.Base.Context.Animation.StiAnimation>();
        #endregion

        #region Methods
        /// <summary>
        /// Gives the gauge, its scales and their elements the colors of the style.
        /// </summary>
        public void ApplyStyle(IStiGaugeStyle style)
        {
            if (!AllowApplyStyle || style?.Core == null) return;

            style.Core.ApplyStyle(this);
        }

        /// <summary>
        /// Records the drawing of the scales (and their elements) in the context painter.
        /// </summary>
        public void DrawGauge(StiGaugeContextPainter context)
        {
            foreach (StiScaleBase scale in Scales)
                scale.DrawElement(context);
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiGauge;

        public override string LocalizedName => StiLocalization.Get("Components", "StiGauge");

        public override string LocalizedCategory => StiLocalization.Get("Components", "StiGauge");

        public override StiToolboxCategory ToolboxCategory => StiToolboxCategory.Components;

        public override int ToolboxPosition => 510;

        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 160, 160);

        public override StiComponent CreateNew()
        {
            return new StiGauge();
        }
        #endregion

        #region IStiExportImageExtended
        public virtual Image GetImage(ref float zoom)
        {
            return GetImage(ref zoom, StiExportFormat.None);
        }

        public virtual Image GetImage(ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(GetType(), StiGuiMode.Gdi);
            return painter.GetImage(this, ref zoom, format);
        }

        public override bool IsExportAsImage(StiExportFormat format)
        {
            return true;
        }
        #endregion

        public StiGauge() : this(RectangleD.Empty)
        {
        }

        public StiGauge(RectangleD rect) : base(rect)
        {
            this.Scales = new StiScaleCollection();
            PlaceOnToolbox = true;
        }
    }
}
