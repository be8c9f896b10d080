using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the chart styles (StiStyle01…): a style is its core, which holds its colors. The chart styles are
    /// services of the configuration and styles of the report's galleries (a chart takes one applied to it).
    /// </summary>
    public abstract class StiChartStyle : StiBaseStyle, IStiChartStyle
    {
        #region ICloneable
        public override object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiChartJsonHelper.Save(this, mode);
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
        }
        #endregion

        #region Properties
        public StiStyleCoreXF Core { get; set; }

        /// <summary>
        /// The style's name in the galleries: its localized name.
        /// </summary>
        public override string ServiceName => Core?.LocalizedName ?? base.ServiceName;

        /// <summary>
        /// The style of the dashboards' elements that the chart style stands for (that of its core).
        /// </summary>
        public Dashboard.StiElementStyleIdent StyleIdent => Core?.StyleIdent ?? Dashboard.StiElementStyleIdent.Custom;

        /// <summary>
        /// Gets whether the style is one of the Office 2015 styles, which the style galleries show first (the others
        /// after "More styles"); none of the styles written here is one.
        /// </summary>
        public virtual bool IsOffice2015Style => false;

        /// <summary>
        /// Whether the dashboards offer the style to their chart elements (as its core says).
        /// </summary>
        public bool AllowDashboard => Core?.AllowDashboard == true;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// The chart takes a copy of the style, which colors its parts, in place of a report chart style by name.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var chart = component as StiChart;
            if (chart == null) return;

            chart.CustomStyleName = string.Empty;
            chart.Style = (IStiChartStyle)Clone();
            chart.Core.ApplyStyle(chart.Style);
        }
        #endregion

        /// <summary>
        /// Whether the style is the same as this one: of the same kind and, for custom styles, of the same
        /// report style.
        /// </summary>
        public bool CompareChartStyle(StiChartStyle style)
        {
            if (style == null || style.GetType() != this.GetType()) return false;

            if (this is StiCustomStyle custom)
                return custom.CustomCore?.ReportStyleName == ((StiCustomStyle)style).CustomCore?.ReportStyleName;

            return true;
        }

        public override string ToString()
        {
            return Core?.LocalizedName;
        }
    }
}
