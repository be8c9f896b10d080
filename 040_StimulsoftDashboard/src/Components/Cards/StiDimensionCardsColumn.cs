/*
 * Defines the cards column that holds a dimension rather than a measure. It derives directly from
 * the general cards column and adds no data of its own. It differs only in its localized name, its
 * fixed meter identifier and the interfaces it implements.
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
    [TypeConverter(typeof(Design.StiDimensionCardsColumnConverter))]
    public class StiDimensionCardsColumn : StiCardsColumn, IStiDimensionMeter, IStiDimensionCardsColumn
    {
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Dashboard", "Dimension");

        #region StiCardColumn.Properties
        /// <summary>
        /// A fixed identifier that separates this column from the measure-based columns.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.DimensionCardsColumn;
        #endregion StiCardColumn.Properties

        #region Constructors
        public StiDimensionCardsColumn()
        {

        }

        /// <summary>
        /// Forwards every argument unchanged to the cards column base.
        /// </summary>
        public StiDimensionCardsColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height, Report.Components.TextFormats.StiFormatService textFormat, StiCardsColumnVisibility visibility, string visibilityExpression, Color foreColor, bool wrapline) :
            base(key, expression, label, horAlignment, vertAlignment, height, textFormat, visibility, visibilityExpression, foreColor, wrapline)
        {

        }
        #endregion Constructors
    }
}
