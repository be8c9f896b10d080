using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A highlight condition of several filters: it is true for a row when all its filters are (And) or one of them is
    /// (Or); otherwise it acts as a highlight condition (colors, font, borders, enabled state, assign expression).
    /// </summary>
    public class StiMultiCondition : StiCondition
    {
        #region ICloneable
        public override object Clone()
        {
            var condition = (StiMultiCondition)base.Clone();
            condition.Filters = (StiFiltersCollection)this.Filters.Clone();
            return condition;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyEnum("FilterMode", FilterMode, StiFilterMode.And);
            if (Filters.Count > 0)
                jObject.AddPropertyJObject("Filters", Filters.SaveToJsonObject(mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "FilterMode":
                        this.FilterMode = (StiFilterMode)Enum.Parse(typeof(StiFilterMode), property.Value.ToObject<string>());
                        break;

                    case "Filters":
                        this.Filters.LoadFromJsonObject((JObject)property.Value);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets how the filters are joined: all of them (And) or one of them (Or).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterMode.And)]
        public StiFilterMode FilterMode { get; set; } = StiFilterMode.And;

        /// <summary>
        /// Gets or sets the filters of the condition.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiFiltersCollection Filters { get; set; } = new StiFiltersCollection();
        #endregion

        #region Constructors
        public StiMultiCondition()
        {
        }

        public StiMultiCondition(Color textColor, Color backColor, Font font, bool enabled, StiFilterMode filterMode,
            bool canAssignExpression, string assignExpression)
        {
            this.TextColor = textColor;
            this.BackColor = backColor;
            this.Font = font;
            this.Enabled = enabled;
            this.FilterMode = filterMode;
            this.CanAssignExpression = canAssignExpression;
            this.AssignExpression = assignExpression;
        }
        #endregion
    }
}
