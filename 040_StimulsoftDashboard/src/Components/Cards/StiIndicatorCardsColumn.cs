/*
 * Defines a measure cards column shown as an indicator. It keeps all measure behavior and adds
 * only its own display name, a fixed meter identifier and a hidden word-wrap setting.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Dashboard.Components.Cards
{
    public class StiIndicatorCardsColumn : StiMeasureCardsColumn, IStiIndicatorColumn
    {
        /// <summary>
        /// Looks up the "Indicator" localization key, so the column shows as an indicator.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Dashboard", "Indicator");

        /// <summary>
        /// Passes reads and writes straight to the base, so the stored value is unaffected; only
        /// the property grid stops showing it.
        /// </summary>
        [Browsable(false)]
        public override bool WordWrap
        {
            get
            {
                return base.WordWrap;
            }
            set
            {
                base.WordWrap = value;
            }
        }

        #region StiCardColumn.Properties
        /// <summary>
        /// The fixed identifier for this column type, set once at construction and never changed.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.IndicatorCardsColumn;
        #endregion StiCardColumn.Properties

        #region Constructors
        public StiIndicatorCardsColumn()
        {

        }

        /// <summary>
        /// Forwards every argument to the measure base; there is no indicator-specific data to set.
        /// </summary>
        public StiIndicatorCardsColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height, Report.Components.TextFormats.StiFormatService textFormat, StiCardsColumnVisibility visibility, string visibilityExpression, Color foreColor, bool wrapLine) :
            base(key, expression, label, horAlignment, vertAlignment, height, textFormat, visibility, visibilityExpression, foreColor, wrapLine)
        {

        }
        #endregion Constructors
    }
}
