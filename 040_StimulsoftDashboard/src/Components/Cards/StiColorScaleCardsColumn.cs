/*
 * Defines a measure column for cards, shown as a color scale between a minimum and a maximum
 * color, red and green by default. It extends the measure column by adding the two colors to JSON
 * save and load, to IsDefault and to GetUniqueCode, each time after the base class has handled its
 * own members. Word wrapping is hidden from the property grid while its value is kept.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Dashboard.Components.Cards
{
    [TypeConverter(typeof(Design.StiColorScaleCardsColumnConverter))]
    public class StiColorScaleCardsColumn : StiMeasureCardsColumn, IStiColorScaleColumn
    {
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Dashboard", "ColorScale");

        #region JSON
        /// <summary>
        /// The base object is built first, then the two colors are added with red and green passed
        /// as their defaults.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor(nameof(MinimumColor), this.MinimumColor, Color.Red);
            jObject.AddPropertyColor(nameof(MaximumColor), this.MaximumColor, Color.Green);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // The base reads its own keys first; this loop then reads only the two color keys and
            // ignores all others.
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(MinimumColor):
                        this.MinimumColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(MaximumColor):
                        this.MaximumColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion JSON

        #region ShouldSerialize
        /// <summary>
        /// System.Drawing.Color equality also compares whether a color is named, so a value built
        /// from the same ARGB numbers as Red still counts as changed here.
        /// </summary>
        private bool ShouldSerializeMinimumColor()
        {
            return this.MinimumColor != Color.Red;
        }

        private bool ShouldSerializeMaximumColor()
        {
            return this.MaximumColor != Color.Green;
        }
        #endregion ShouldSerialize

        /// <summary>
        /// Delegates both ways to the base, so the stored value is kept; Browsable(false) only
        /// hides it from the property grid.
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
        /// A fixed identifier that tells this column type apart from the other cards column types.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ColorScaleCardsColumn;
        #endregion StiCardColumn.Properties

        #region Properties
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "Red")]
        public Color MinimumColor { get; set; } = Color.Red;

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "Green")]
        public Color MaximumColor { get; set; } = Color.Green;
        #endregion Properties

        #region Methods
        /// <summary>
        /// Folds both colors into the base code with the multiply-by-397 and XOR pattern. The
        /// unchecked block lets the multiplication wrap on overflow instead of throwing. Because
        /// the order is fixed, swapping the two colors usually yields a different code.
        /// </summary>
        public override int GetUniqueCode()
        {
            int hash = base.GetUniqueCode();

            unchecked
            {
                hash = (hash * 397) ^ this.MinimumColor.GetHashCode();
                hash = (hash * 397) ^ this.MaximumColor.GetHashCode();
            }

            return hash;
        }
        #endregion Methods

        #region IStiDefault
        /// <summary>
        /// Default only when the base is default and neither color differs from red or green.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault => base.IsDefault && !ShouldSerializeMinimumColor() && !ShouldSerializeMaximumColor();
        #endregion IStiDefault

        public StiColorScaleCardsColumn()
        {

        }

        /// <summary>
        /// Passes the shared column settings to the measure base, then stores the two colors.
        /// </summary>
        public StiColorScaleCardsColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height, Report.Components.TextFormats.StiFormatService textFormat, StiCardsColumnVisibility visibility, string visibilityExpression, Color foreColor, Color minimumColor, Color maximumColor, bool wrapLine) :
            base(key, expression, label, horAlignment, vertAlignment, height, textFormat, visibility, visibilityExpression, foreColor, wrapLine)
        {
            this.MinimumColor = minimumColor;
            this.MaximumColor = maximumColor;
        }
    }
}
