using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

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
            var interaction = (StiSeriesInteraction)MemberwiseClone();
            interaction.ParentSeries = null;
            interaction.Hyperlink = (StiHyperlinkExpression)this.Hyperlink?.Clone();
            interaction.Tag = (StiTagExpression)this.Tag?.Clone();
            interaction.ToolTip = (StiToolTipExpression)this.ToolTip?.Clone();
            interaction.ListOfHyperlinks = (StiExpression)this.ListOfHyperlinks?.Clone();
            interaction.ListOfTags = (StiExpression)this.ListOfTags?.Clone();
            interaction.ListOfToolTips = (StiExpression)this.ListOfToolTips?.Clone();
            return interaction;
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

        /// <summary>Gets or sets the report (a file path) which the drill-down of the series opens.</summary>
        [StiSerializable]
        [DefaultValue("")]
        public string DrillDownReport { get; set; } = string.Empty;

        /// <summary>Gets or sets the hyperlink of a value, and the data column that gives it.</summary>
        [StiSerializable]
        public StiHyperlinkExpression Hyperlink { get; set; } = new StiHyperlinkExpression();

        [StiSerializable]
        [DefaultValue("")]
        public string HyperlinkDataColumn { get; set; } = string.Empty;

        /// <summary>Gets or sets the list of the hyperlinks of the values.</summary>
        [StiSerializable]
        public StiExpression ListOfHyperlinks { get; set; } = new StiExpression();

        /// <summary>Gets or sets the tag of a value, and the data column that gives it.</summary>
        [StiSerializable]
        public StiTagExpression Tag { get; set; } = new StiTagExpression();

        [StiSerializable]
        [DefaultValue("")]
        public string TagDataColumn { get; set; } = string.Empty;

        /// <summary>Gets or sets the list of the tags of the values.</summary>
        [StiSerializable]
        public StiExpression ListOfTags { get; set; } = new StiExpression();

        /// <summary>Gets or sets the tool tip of a value, and the data column that gives it.</summary>
        [StiSerializable]
        public StiToolTipExpression ToolTip { get; set; } = new StiToolTipExpression();

        [StiSerializable]
        [DefaultValue("")]
        public string ToolTipDataColumn { get; set; } = string.Empty;

        /// <summary>Gets or sets the list of the tool tips of the values.</summary>
        [StiSerializable]
        public StiExpression ListOfToolTips { get; set; } = new StiExpression();

        /// <summary>
        /// Gets or sets the unique identifier of the page which the drill-down of the series opens.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public string DrillDownPageGuid { get; set; }

        /// <summary>
        /// The series whose interaction this is (the series sets it when its interaction is read).
        /// </summary>
        [Browsable(false)]
        public StiSeries ParentSeries { get; set; }

        /// <summary>
        /// The chart of the series, whose report holds the pages a drill-down opens.
        /// </summary>
        [Browsable(false)]
        public Components.StiComponent ParentComponent => ParentSeries?.Chart;

        /// <summary>
        /// Returns the report of the chart whose series this is (null while the series stands on no chart).
        /// </summary>
        public StiReport GetReport()
        {
            return ParentComponent?.Report;
        }

        /// <summary>
        /// Gets or sets the page which the drill-down of the series opens (a page of the chart's report); it is kept
        /// by its unique identifier.
        /// </summary>
        [Browsable(false)]
        public Components.StiPage DrillDownPage
        {
            get
            {
                var report = ParentComponent?.Report;
                if (report == null || string.IsNullOrEmpty(DrillDownPageGuid)) return null;

                foreach (Components.StiPage page in report.Pages)
                {
                    if (page.Guid == DrillDownPageGuid) return page;
                }
                return null;
            }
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
        #endregion
    }
}
