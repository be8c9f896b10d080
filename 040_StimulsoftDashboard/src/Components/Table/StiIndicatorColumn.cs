/*
 * Describes a table column that shows an indicator for a measure. It is a measure column with its
 * own localized name and meter identifier, an empty rule check, and the inherited Size hidden from
 * the property grid and from serialization. Every constructor forwards to the matching
 * measure-column constructor and then sets Size to null.
 */
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;

#region Usings for serialization.
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
#endregion

namespace Stimulsoft.Dashboard.Components.Table
{
#region StiIndicatorColumn
    public class StiIndicatorColumn : StiMeasureColumn, IStiIndicatorColumn
    {
        #region IStiComponent.Override
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName
        {
            get
            {
                // This uses the localized key for an indicator.
                return Loc.Get("Dashboard", "Indicator");
            }
        }
        #endregion

        #region IStiCheckedObject
        /// <summary>
        /// Empty body, so no rule checks run for this column, including any the base class would
        /// perform.
        /// </summary>
        public override void CheckRules()
        {
        }
        #endregion

        #region StiTableColumn.Override
        /// <summary>
        /// Both accessors forward to the base; the override attaches the hidden and non-serialized
        /// attributes, and the constructors leave the value null.
        /// </summary>
        [Browsable(false)]
        [StiNonSerialized]
        public override StiTableColumnSize Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }
        #endregion

        #region IStiMeter
        /// <summary>
        /// Fixed identifier for this meter kind; it replaces the one the measure column reports.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.IndicatorColumn;
        #endregion

        /// <summary>
        /// Clears Size after the base constructor runs; each overload below does the same after
        /// forwarding its arguments.
        /// </summary>
        public StiIndicatorColumn()
            : base()
        {
            this.Size = null;
        }

        public StiIndicatorColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat)
            : base(expression, label, horAlignment, textFormat)
        {
            this.Size = null;
        }

        /// <summary>
        /// The visibility expression parameter is passed through to the base unchanged.
        /// </summary>
        public StiIndicatorColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibleExpression)
            : base(expression, label, horAlignment, textFormat, visibility, visibleExpression)
        {
            this.Size = null;
        }

        public StiIndicatorColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Size = null;
        }

        public StiIndicatorColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Size = null;
        }

        /// <summary>
        /// Also passes the key through to the base; unlike the data-bars column, this column has no
        /// extra settings to assign.
        /// </summary>
        public StiIndicatorColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment) :
            base(key, expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Size = null;
        }
    }
    #endregion
}
