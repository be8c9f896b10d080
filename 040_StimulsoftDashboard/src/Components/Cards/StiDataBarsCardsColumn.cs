/*
 * Defines a measure column for cards drawn as data bars. It adds a width, a minimum and a maximum
 * held as strings, and four bar colors to the measure column. None of these extra values is
 * browsable; they travel through JSON, with SaveToJsonObject appending them after the base output
 * and LoadFromJsonObject reading them back after the base has loaded its keys. Word wrapping stays
 * stored but is hidden from the property grid.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Dashboard.Components.Cards
{
    [TypeConverter(typeof(Design.StiDataBarsCardsColumnConverter))]
    public class StiDataBarsCardsColumn : StiMeasureCardsColumn, IStiDataBarsColumn
    {
        #region JSON
        /// <summary>
        /// Width is written with 0 as its default and each color with Transparent, matching the
        /// initial values of these properties. Minimum and Maximum are written as plain strings.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyInt(nameof(this.Width), this.Width, 0);
            jObject.AddPropertyString(nameof(this.Minimum), this.Minimum);
            jObject.AddPropertyString(nameof(this.Maximum), this.Maximum);

            jObject.AddPropertyColor(nameof(this.PositiveColor), this.PositiveColor, Color.Transparent);
            jObject.AddPropertyColor(nameof(this.NegativeColor), this.NegativeColor, Color.Transparent);
            jObject.AddPropertyColor(nameof(this.OverlappedColor), this.OverlappedColor, Color.Transparent);
            jObject.AddPropertyColor(nameof(this.FillColor), this.FillColor, Color.Transparent);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // Base keys are loaded first; this loop then picks out only the seven data-bar keys
            // and leaves every other key alone.
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    // A key missing from the JSON leaves its property unchanged, so a freshly
                    // constructed column keeps Width 0 and Transparent colors.
                    case nameof(Width):
                        this.Width = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(Minimum):
                        this.Minimum = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Maximum):
                        this.Maximum = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(PositiveColor):
                        this.PositiveColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(NegativeColor):
                        this.NegativeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(OverlappedColor):
                        this.OverlappedColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(FillColor):
                        this.FillColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion JSON

        /// <summary>
        /// Looks up the localized "DataBars" text. JsonIgnore keeps this display name out of
        /// Newtonsoft serialization.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Dashboard", "DataBars");

        /// <summary>
        /// Reads and writes the base value unchanged; only its visibility in the property grid
        /// differs.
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
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.DataBarsCardsColumn;
        #endregion StiCardColumn.Properties

        #region Properties
        /// <summary>
        /// Width, the colors, Minimum and Maximum are all hidden from the property grid, so they
        /// are set through code or loaded from JSON.
        /// </summary>
        [Browsable(false)]
        public int Width { get; set; }

        [Browsable(false)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color PositiveColor { get; set; } = Color.Transparent;

        [Browsable(false)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color NegativeColor { get; set; } = Color.Transparent;

        [Browsable(false)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color OverlappedColor { get; set; } = Color.Transparent;

        [Browsable(false)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color FillColor { get; set; } = Color.Transparent;

        [Browsable(false)]
        public string Minimum { get; set; } = "";

        [Browsable(false)]
        public string Maximum { get; set; } = "";
        #endregion Properties

        #region Constructors
        public StiDataBarsCardsColumn()
        {

        }

        /// <summary>
        /// Takes only the shared column settings; the data-bar values keep their defaults until
        /// they are set afterwards or loaded from JSON.
        /// </summary>
        public StiDataBarsCardsColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height, Report.Components.TextFormats.StiFormatService textFormat, StiCardsColumnVisibility visibility, string visibilityExpression, Color foreColor, bool wrapLine) :
            base(key, expression, label, horAlignment, vertAlignment, height, textFormat, visibility, visibilityExpression, foreColor, wrapLine)
        {

        }
        #endregion Constructors
    }
}
