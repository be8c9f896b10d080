/*
 * Describes a cards column that draws its measure as a sparkline, adding chart type, point markers
 * and positive/negative colors on top of StiMeasureCardsColumn. SaveToJsonObject and
 * LoadFromJsonObject each let the base class handle its own fields first, then write or read the
 * six sparkline fields under matching JSON names. IsDefault and GetUniqueCode both fold those same
 * six fields into the base result. A new field therefore has to be added to save, load, IsDefault,
 * the hash and the full constructor together. The full constructor's parameter order is the
 * signature StiSparklinesCardsColumnConverter looks up by reflection, so any change there must be
 * mirrored in that converter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Meters;
using static Stimulsoft.Base.StiJsonReportObjectHelper;
using static Stimulsoft.Base.StiJsonReportObjectHelper.Serialize;
using Stimulsoft.Dashboard.Components.Cards.Design;


namespace Stimulsoft.Dashboard.Components.Cards
{
    #region StiSparklinesCardsColumn
    /// <summary>
    /// The named converter describes an instance to the designer as a call to the 17-argument
    /// constructor at the end of this class.
    /// </summary>
    [TypeConverter(typeof(StiSparklinesCardsColumnConverter))]
    public class StiSparklinesCardsColumn : StiMeasureCardsColumn, IStiSparklinesColumn
    {
        #region Methods
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // Base fields go first, so the sparkline fields are appended to the object the base
            // already filled.
            var jObject = base.SaveToJsonObject(mode);

            // Each value is passed together with the default that matches its property
            // initializer: Area, false and true.
            jObject.AddPropertyEnum("Type", Type, StiSparklinesType.Area);
            jObject.AddPropertyBool("ShowHighLowPoints", ShowHighLowPoints, false);
            jObject.AddPropertyBool("ShowFirstLastPoints", ShowFirstLastPoints, true);

            // Unlike its neighbours, AllowCustomColors is written without a default argument.
            jObject.AddPropertyBool("AllowCustomColors", AllowCustomColors);
            // Each color goes through JColor with a fixed fallback color, and the resulting string
            // is stored through the string helper rather than a color-specific one.
            jObject.AddPropertyStringNullOrEmpty("PositiveColor", JColor(PositiveColor, StiColor.Get("#537eb6")));
            jObject.AddPropertyStringNullOrEmpty("NegativeColor", JColor(NegativeColor, StiColor.Get("#ff0000")));


            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // The base reads its own names from the same object, and those names match no case
            // below. Unknown names are ignored, so a property missing from the JSON keeps the
            // value the instance already had, which is the initializer default on a fresh object.
            base.LoadFromJsonObject(jObject);

            foreach (JProperty property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Type":
                        this.Type = property.DeserializeEnum<StiSparklinesType>();
                        break;

                    case "ShowHighLowPoints":
                        this.ShowHighLowPoints = property.DeserializeBool();
                        break;

                    case "ShowFirstLastPoints":
                        this.ShowFirstLastPoints = property.DeserializeBool();
                        break;

                    case "AllowCustomColors":
                        this.AllowCustomColors = property.DeserializeBool();
                        break;

                    case "PositiveColor":
                        this.PositiveColor = property.DeserializeColor();
                        break;

                    case "NegativeColor":
                        this.NegativeColor = property.DeserializeColor();
                        break;
                }
            }
        }
        #endregion

        #region Properties

        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[StiSerializable]
        [Browsable(false)]
        public bool AllowCustomColors { get; set; }

        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[StiSerializable]
        [Browsable(false)]
        public bool ShowHighLowPoints { get; set; }

        /// <summary>
        /// True when the color differs from a fixed reference color. IsDefault uses it here, and by
        /// the ShouldSerialize naming pattern the component-model property descriptors also consult
        /// it.
        /// </summary>
        private bool ShouldSerializePositiveColor()
        {
            return PositiveColor != StiColor.Get("537eb6");
        }

        private bool ShouldSerializeNegativeColor()
        {
            return NegativeColor != StiColor.Get("ff0000");
        }

        /// <summary>
        /// True only if the base column is default and every sparkline field still holds its
        /// initial value, so one change anywhere makes the whole column non-default.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault
        {
            get
            {
                return
                    base.IsDefault &&
                    Type == StiSparklinesType.Area &&
                    !ShowHighLowPoints &&
                    ShowFirstLastPoints &&
                    !AllowCustomColors &&
                    !ShouldSerializePositiveColor() &&
                    !ShouldSerializeNegativeColor();
            }
        }

        #endregion

        #region Hash
        /// <summary>
        /// Chains each field into the base code by multiplying by 397 and then XOR-ing, so field
        /// order changes the result, and int overflow wraps under C#'s default unchecked context.
        /// Example: if the running value is 10, 10 * 397 = 3970; XOR with ShowHighLowPoints gives
        /// 3971 when it is true (bool hash 1) and 3970 when it is false (bool hash 0).
        /// </summary>
        public override int GetUniqueCode()
        {
            var hashCode = base.GetUniqueCode();

            hashCode = (hashCode * 397) ^ this.Type.GetHashCode();
            hashCode = (hashCode * 397) ^ this.ShowHighLowPoints.GetHashCode();
            hashCode = (hashCode * 397) ^ this.ShowFirstLastPoints.GetHashCode();
            hashCode = (hashCode * 397) ^ this.AllowCustomColors.GetHashCode();
            hashCode = (hashCode * 397) ^ this.PositiveColor.GetHashCode();
            hashCode = (hashCode * 397) ^ this.NegativeColor.GetHashCode();

            return hashCode;
        }
        #endregion

        #region Properties
        [JsonIgnore]
        [Browsable(false)]
        public override string LocalizedName
        {
            get
            {
                // Fetched from Loc on every read rather than cached, so it follows whatever
                // language Loc is using at that moment.
                return Loc.Get("Dashboard", "Sparklines");
            }
        }

        /// <summary>
        /// Overridden only to attach Browsable(false); the getter and setter pass straight through
        /// to the base.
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

		/// <summary>
		/// Area appears here, in the initializer, in SaveToJsonObject and in IsDefault, so all four
		/// must change together.
		/// </summary>
		[DefaultValue(StiSparklinesType.Area)]
		[TypeConverter(typeof(StiEnumConverter))]
        [StiSerializable]
        [Browsable(false)]
		public StiSparklinesType Type { get; set; } = StiSparklinesType.Area;

        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[StiSerializable]
        [Browsable(false)]
        public bool ShowFirstLastPoints { get; set; } = true;

        /// <summary>
        /// The attribute default "83,126,182" is parsed by the Color type converter as R,G,B, which
        /// matches the Color.FromArgb initializer.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "83,126,182")]
        public Color PositiveColor { get; set; } = Color.FromArgb(83, 126, 182);

        [StiSerializable]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "255,0,0")]
        public Color NegativeColor { get; set; } = StiColor.Get("ff0000");

        /// <summary>
        /// A fixed meter identifier for this column kind; it is get-only, so it cannot vary per
        /// instance.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.SparklinesCardsColumn;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every sparkline field at its initializer, which is exactly the state IsDefault
        /// checks for.
        /// </summary>
        public StiSparklinesCardsColumn()
        {

        }

        /// <summary>
        /// Shared fields go to the base constructor first, and the sparkline fields are then
        /// assigned over their initializers. The parameter order must match the types array in
        /// StiSparklinesCardsColumnConverter, or GetConstructor there finds nothing.
        /// </summary>
        public StiSparklinesCardsColumn(string key, string expression, string label, StiHorAlignment horAlignment,
            StiVertAlignment vertAlignment, int height, StiFormatService textFormat,
            StiSparklinesType type, bool showHighLowPoints, bool showFirstLastPoints, StiCardsColumnVisibility visibility,
            string visibilityExpression, Color foreColor, bool allowCustomColors, Color positiveColor, Color negativeColor, bool wrapLine) :
            base(key, expression, label, horAlignment, vertAlignment, height, textFormat, visibility, visibilityExpression, foreColor, wrapLine)
        {
            this.Type = type;
            this.ShowHighLowPoints = showHighLowPoints;
            this.ShowFirstLastPoints = showFirstLastPoints;
            this.AllowCustomColors = allowCustomColors;
            this.PositiveColor = positiveColor;
            this.NegativeColor = negativeColor;
        }
        #endregion
    }
    #endregion
}
