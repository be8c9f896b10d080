using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab.Core;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes a summary of a cross-tab: the values of its expression totalled in each cell, in its text format.
    /// </summary>
    public class StiCrossSummary : StiCrossCell
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var summary = (StiCrossSummary)base.Clone(cloneProperties);
            summary.Value = this.Value?.Clone() as StiExpression;
            return summary;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the expression whose values are totalled.
        /// </summary>
        [StiSerializable]
        public StiExpression Value { get; set; } = new StiExpression();

        /// <summary>
        /// Gets or sets how the values are totalled.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiSummaryType.Sum)]
        public StiSummaryType Summary { get; set; } = StiSummaryType.Sum;

        /// <summary>
        /// Gets or sets a value which indicates whether the summary shows its values as percents.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowPercents { get; set; }

        /// <summary>
        /// Gets the columns of the data that a summary over several of them takes (the column name is the key, the
        /// measure that fills it the value).
        /// </summary>
        [Browsable(false)]
        public System.Collections.Hashtable Arguments { get; } = new System.Collections.Hashtable();

        /// <summary>
        /// Gets or sets whether the value is an expression over several columns (Arguments), not one column.
        /// </summary>
        [Browsable(false)]
        public bool ComplexExpression { get; set; }

        [Browsable(false)]
        public StiSummaryCalculationMode SummaryCalculationMode { get; set; } = StiSummaryCalculationMode.Values;

        [Browsable(false)]
        public bool DisabledByCondition { get; set; }

        /// <summary>
        /// Gets or sets whether the tooltip of the cell opens as a hyperlink.
        /// </summary>
        [Browsable(false)]
        public bool TooltipAsHyperlink { get; set; }

        /// <summary>
        /// Gets the text of the cell of the summary in the designers' grid: its value.
        /// </summary>
        [Browsable(false)]
        public override string CellText => Value?.Value;

        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossSummary");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiCrossSummary();
        }

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value?.Value);
            jObject.AddPropertyEnum(nameof(Summary), Summary, StiSummaryType.Sum);
            jObject.AddPropertyBool(nameof(ShowPercents), ShowPercents);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(Value)) Value = new StiExpression(property.DeserializeString());
                else if (property.Name == nameof(Summary)) Summary = property.DeserializeEnum<StiSummaryType>();
                else if (property.Name == nameof(ShowPercents)) ShowPercents = property.DeserializeBool();
            }
        }
        #endregion
    }
}
