#region Using directives
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A chart style of the report (its Styles collection, .sts files): the colors of the series and of the
    /// parts of a chart. A chart takes it through a Stimulsoft.Report.Chart.StiCustomStyle of its name.
    /// </summary>
    public class StiChartStyle : StiBaseStyle
    {
        #region ICloneable
        public override object Clone()
        {
            var style = (StiChartStyle)base.Clone();
            style.StyleColors = (Color[])this.StyleColors?.Clone();
            style.Brush = (StiBrush)this.Brush?.Clone();
            style.Border = (StiBorder)this.Border?.Clone();
            style.ChartAreaBrush = (StiBrush)this.ChartAreaBrush?.Clone();
            style.SeriesLabelsBrush = (StiBrush)this.SeriesLabelsBrush?.Clone();
            style.InterlacingBrush = (StiBrush)this.InterlacingBrush?.Clone();
            style.LegendBrush = (StiBrush)this.LegendBrush?.Clone();
            return style;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool("AllowUseBrush", AllowUseBrush, true);
            jObject.AddPropertyBool("AllowUseBorderFormatting", AllowUseBorderFormatting, true);
            jObject.AddPropertyBool("AllowUseBorderSides", AllowUseBorderSides, true);
            jObject.AddPropertyBrush("Brush", Brush);
            jObject.AddPropertyBorder("Border", Border);
            jObject.AddPropertyArrayColor("StyleColors", StyleColors);
            jObject.AddPropertyColor("BasicStyleColor", BasicStyleColor, Color.White);
            jObject.AddPropertyBrush("ChartAreaBrush", ChartAreaBrush);
            jObject.AddPropertyColor("ChartAreaBorderColor", ChartAreaBorderColor);
            jObject.AddPropertyColor("SeriesLabelsColor", SeriesLabelsColor);
            jObject.AddPropertyBrush("SeriesLabelsBrush", SeriesLabelsBrush);
            jObject.AddPropertyColor("SeriesLabelsBorderColor", SeriesLabelsBorderColor);
            jObject.AddPropertyColor("SeriesBorderColor", SeriesBorderColor);
            jObject.AddPropertyColor("AxisLineColor", AxisLineColor);
            jObject.AddPropertyColor("AxisLabelsColor", AxisLabelsColor);
            jObject.AddPropertyColor("AxisTitleColor", AxisTitleColor);
            jObject.AddPropertyColor("GridLinesColor", GridLinesColor);
            jObject.AddPropertyBrush("InterlacingBrush", InterlacingBrush);
            jObject.AddPropertyBrush("LegendBrush", LegendBrush);
            jObject.AddPropertyColor("LegendLabelsColor", LegendLabelsColor);
            jObject.AddPropertyColor("LegendBorderColor", LegendBorderColor);
            jObject.AddPropertyColor("TitleColor", TitleColor);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "AllowUseBrush":
                        this.AllowUseBrush = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseBorderFormatting":
                        this.AllowUseBorderFormatting = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "AllowUseBorderSides":
                        this.AllowUseBorderSides = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "Brush":
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "Border":
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case "StyleColors":
                        this.StyleColors = StiJsonReportObjectHelper.DeserializeArrayColor(property);
                        break;

                    case "BasicStyleColor":
                        this.BasicStyleColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "ChartAreaBrush":
                        this.ChartAreaBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "ChartAreaBorderColor":
                        this.ChartAreaBorderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "SeriesLabelsColor":
                        this.SeriesLabelsColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "SeriesLabelsBrush":
                        this.SeriesLabelsBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "SeriesLabelsBorderColor":
                        this.SeriesLabelsBorderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "SeriesBorderColor":
                        this.SeriesBorderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "AxisLineColor":
                        this.AxisLineColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "AxisLabelsColor":
                        this.AxisLabelsColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "AxisTitleColor":
                        this.AxisTitleColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "GridLinesColor":
                        this.GridLinesColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "InterlacingBrush":
                        this.InterlacingBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "LegendBrush":
                        this.LegendBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "LegendLabelsColor":
                        this.LegendLabelsColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "LegendBorderColor":
                        this.LegendBorderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "TitleColor":
                        this.TitleColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseBrush { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseBorderFormatting { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowUseBorderSides { get; set; } = true;

        /// <summary>
        /// The brush of the chart.
        /// </summary>
        [StiSerializable]
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public StiBorder Border { get; set; } = new StiBorder();

        /// <summary>
        /// The colors of the series, one a series in turn.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public Color[] StyleColors { get; set; } = new StiStyleCoreXF01().StyleColors;

        [StiSerializable]
        public Color BasicStyleColor { get; set; } = Color.White;

        [StiSerializable]
        public StiBrush ChartAreaBrush { get; set; } = new StiSolidBrush(Color.White);

        [StiSerializable]
        public Color ChartAreaBorderColor { get; set; } = Color.FromArgb(171, 172, 173);

        [StiSerializable]
        public Color SeriesLabelsColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public StiBrush SeriesLabelsBrush { get; set; } = new StiSolidBrush(Color.Transparent);

        [StiSerializable]
        public Color SeriesLabelsBorderColor { get; set; } = Color.Transparent;

        [StiSerializable]
        public Color SeriesBorderColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public Color AxisLineColor { get; set; } = Color.FromArgb(140, 140, 140);

        [StiSerializable]
        public Color AxisLabelsColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public Color AxisTitleColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public Color GridLinesColor { get; set; } = Color.FromArgb(100, 105, 105, 105);

        [StiSerializable]
        public StiBrush InterlacingBrush { get; set; } = new StiSolidBrush(Color.FromArgb(10, 155, 155, 155));

        [StiSerializable]
        public StiBrush LegendBrush { get; set; } = new StiSolidBrush(Color.FromArgb(240, 255, 255, 255));

        [StiSerializable]
        public Color LegendLabelsColor { get; set; } = Color.FromArgb(90, 90, 90);

        [StiSerializable]
        public Color LegendBorderColor { get; set; } = Color.FromArgb(140, 140, 140);

        [StiSerializable]
        public Color TitleColor { get; set; } = Color.FromArgb(60, 60, 60);
        #endregion

        #region Methods
        /// <summary>
        /// Takes the colors of the chart's style (and its brush and border) into this style.
        /// </summary>
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            var chart = component as StiChart;
            if (chart == null) return;

            if ((styleElements & StiStyleElements.Brush) > 0 && chart.Brush != null)
                this.Brush = (StiBrush)chart.Brush.Clone();

            if ((styleElements & StiStyleElements.Border) > 0 && chart.Border != null)
                this.Border = (StiBorder)chart.Border.Clone();

            var core = chart.Style?.Core;
            if (core == null) return;

            this.StyleColors = (Color[])core.StyleColors.Clone();
            this.BasicStyleColor = core.BasicStyleColor;
            this.ChartAreaBrush = core.ChartAreaBrush;
            this.ChartAreaBorderColor = core.ChartAreaBorderColor;
            this.SeriesLabelsColor = core.SeriesLabelsColor;
            this.SeriesLabelsBrush = core.SeriesLabelsBrush;
            this.SeriesLabelsBorderColor = core.SeriesLabelsBorderColor;
            this.SeriesBorderColor = core.SeriesBorderColor;
            this.AxisLineColor = core.AxisLineColor;
            this.AxisLabelsColor = core.AxisLabelsColor;
            this.AxisTitleColor = core.AxisTitleColor;
            this.GridLinesColor = core.GridLinesColor;
            this.InterlacingBrush = core.InterlacingBrush;
            this.LegendBrush = core.LegendBrush;
            this.LegendLabelsColor = core.LegendLabelsColor;
            this.LegendBorderColor = core.LegendBorderColor;
            this.TitleColor = core.TitleColor;
        }

        /// <summary>
        /// Gives the chart a custom style of this style's name and the colors of this style.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var chart = component as StiChart;
            if (chart == null) return;

            var style = new StiCustomStyle(this.Name);
            style.CustomCore.ReportChartStyle = this;

            chart.Style = style;
            chart.CustomStyleName = this.Name;

            if (AllowUseBrush && Brush != null)
                chart.Brush = (StiBrush)Brush.Clone();

            if (AllowUseBorderFormatting && AllowUseBorderSides && Border != null)
                chart.Border = (StiBorder)Border.Clone();

            chart.Core.ApplyStyle(style);
        }

        /// <summary>
        /// Draws a preview of the style: its brush, a strip of its series colors and its name.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            g.FillRectangle(Brushes.White, rect);

            if (AllowUseBrush && Brush != null && !StiBrush.IsTransparent(Brush))
            {
                using (var brush = StiBrush.GetBrush(Brush, rect))
                    g.FillRectangle(brush, rect);
            }

            var colors = StyleColors;
            if (colors != null && colors.Length > 0)
            {
                var strip = new Rectangle(rect.X + 2, rect.Bottom - 8, rect.Width - 4, 6);
                for (var index = 0; index < colors.Length; index++)
                {
                    var x1 = strip.X + strip.Width * index / colors.Length;
                    var x2 = strip.X + strip.Width * (index + 1) / colors.Length;
                    using (var brush = new SolidBrush(colors[index]))
                        g.FillRectangle(brush, x1, strip.Y, x2 - x1, strip.Height);
                }
            }

            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (!paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var textBrush = new SolidBrush(BasicStyleColor == Color.White ? Color.Black : BasicStyleColor))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, textBrush, rect, format);
            }
        }
        #endregion

        #region this
        public StiChartStyle() : this(string.Empty)
        {
        }

        public StiChartStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
