/*
 * Defines the cards column that holds a measure and serves as the base for the color-scale,
 * data-bars and indicator columns, which extend it with their own settings. On its own it adds
 * only a localized name, a fixed meter identifier and the measure interfaces to the general cards
 * column.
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
    [TypeConverter(typeof(Design.StiMeasureCardsColumnConverter))]
    public class StiMeasureCardsColumn : StiCardsColumn, IStiMeasureMeter, IStiMeasureColumn, IStiMeasureCardsColumn
    {
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Dashboard", "Measure");

        #region StiMeterIdent
        /// <summary>
        /// A fixed identifier; each derived column type overrides it with its own value.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.MeasureCardsColumn;
        #endregion StiMeterIdent

        #region Constructors
        public StiMeasureCardsColumn()
        {

        }

        /// <summary>
        /// Forwards all arguments unchanged to the cards column base.
        /// </summary>
        public StiMeasureCardsColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height, Report.Components.TextFormats.StiFormatService textFormat, StiCardsColumnVisibility visibility, string visibilityExpression, Color foreColor, bool wrapLine) :
            base(key, expression, label, horAlignment, vertAlignment, height, textFormat, visibility, visibilityExpression, foreColor, wrapLine)
        {

        }
        #endregion Constructors
    }
}
