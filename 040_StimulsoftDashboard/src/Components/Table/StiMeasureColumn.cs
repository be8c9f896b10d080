/*
 * Describes a table column that holds a measure, adding to the base table column only its own
 * localized name and meter identifier. It is the base class of the indicator and data-bars
 * columns, whose constructors forward to these ones. Constructors either forward their arguments
 * to a base constructor or assign Expression and Label after the parameterless one runs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;

#region Usings for serialization.
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
#endregion

namespace Stimulsoft.Dashboard.Components.Table
{
#region StiMeasureColumn

    public class StiMeasureColumn : StiTableColumn, IStiMeasureColumn
    {
        #region StiComponent.Override            
        /// <summary>
        /// Marked JsonIgnore so Json.NET leaves it out, and hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName
        {
            get
            {
                // Uses the key "Measure"; the indicator column overrides this
                // with its own key.
                return Loc.Get("Dashboard", "Measure");
            }
        }
        #endregion

        #region IStiMeter
        /// <summary>
        /// Fixed identifier set by the initializer; subclasses override it with their own.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.MeasureColumn;
        #endregion

        public StiMeasureColumn()
            : base()
        {
        }

        /// <summary>
        /// With no explicit base call, the parameterless base constructor runs before Expression is
        /// assigned; the two-argument overload does the same and then also sets Label.
        /// </summary>
        public StiMeasureColumn(string expression)
        {
            this.Expression = expression;
        }

        public StiMeasureColumn(string expression, string label)
        {
            this.Expression = expression;
            this.Label = label;
        }

        /// <summary>
        /// Hands key, expression and label to the base constructor with no further work.
        /// </summary>
        public StiMeasureColumn(string key, string expression, string label) 
            : base(key, expression, label)
        {
        }

        /// <summary>
        /// The remaining overloads add nothing of their own: each passes its arguments unchanged to
        /// the base constructor of the same shape, and the subclasses build on them.
        /// </summary>
        public StiMeasureColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat)
            : base(expression, label, horAlignment, textFormat)
        {
        }

        public StiMeasureColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression)
        {
        }

        public StiMeasureColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
        }

        public StiMeasureColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment) : 
            base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
        }

        public StiMeasureColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment) : 
            base(key, expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
        }
    }
    #endregion
}
