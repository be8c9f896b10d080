using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The interaction options of a series: whether a click on the series or on one of its values opens a drill-down.
    /// </summary>
    public class StiSeriesInteraction : IStiSeriesInteraction
    {
        #region ICloneable
        public object Clone()
        {
            return MemberwiseClone();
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
        [StiSerializable]
        [DefaultValue(false)]
        public bool DrillDownEnabled { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier of the page which the drill-down of the series opens.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public string DrillDownPageGuid { get; set; }

        /// <summary>
        /// Sets the page which the drill-down of the series opens; it is kept by its unique identifier.
        /// </summary>
        [Browsable(false)]
        public Components.StiPage DrillDownPage
        {
            set
            {
                if (value != null && value.Guid == null)
                    value.NewGuid();

                DrillDownPageGuid = value?.Guid;
            }
        }

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowSeries { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        public bool AllowSeriesElements { get; set; } = true;

        /// <summary>
        /// Gets the series of the interaction (the series sets it when its interaction is read).
        /// </summary>
        [Browsable(false)]
        internal StiSeries ParentSeries { get; set; }

        /// <summary>
        /// Gets the chart whose series the interaction belongs to.
        /// </summary>
        [Browsable(false)]
        public Components.StiComponent ParentComponent => ParentSeries?.Chart;
        #endregion
    }
}
