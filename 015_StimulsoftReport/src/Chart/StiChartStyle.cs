using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the chart styles (StiStyle01…): a style is its core, which holds its colors.
    /// </summary>
    public abstract class StiChartStyle : Stimulsoft.Base.Services.StiService, IStiChartStyle
    {
        #region ICloneable
        public object Clone()
        {
            var style = (StiChartStyle)MemberwiseClone();
            return style;
        }
        #endregion

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiChartJsonHelper.Save(this, mode);
        }

        public void LoadFromJsonObject(JObject jObject)
        {
        }
        #endregion

        #region Properties
        public StiStyleCoreXF Core { get; set; }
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
