/*
 * Describes one icon range of an indicator: an icon plus start and end expressions kept as
 * strings, "0" and "100" by default. It writes and reads itself through a JObject and can also be
 * parsed from JSON text. SaveToString takes a separate route, running JsonConvert over the
 * object's members with shared helper settings. The attached type converter lets designer code
 * recreate a range through the three-argument constructor.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Indicator
{
    [JsonObject]
    [TypeConverter(typeof(Design.StiIndicatorIconRangeConverter))]
    public class StiIndicatorIconRange : IStiJsonReportObject, IStiIndicatorIconRange, System.ICloneable
    {
        #region System.ICloneable
        /// <summary>
        /// MemberwiseClone copies the enum and the two string references. Strings are immutable, so
        /// the clone does not follow later assignments on the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// Unlike the condition class, no Ident key is written, only the two expressions and the
        /// icon.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(StartExpression), StartExpression);
            jObject.AddPropertyStringNullOrEmpty(nameof(EndExpression), EndExpression);
            jObject.AddPropertyEnum(nameof(Icon), Icon, Report.Helpers.StiFontIcons.RadioGlyph);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            // Keys other than the three property names are skipped. Missing keys keep their
            // current values, which after LoadFromJson are "0", "100" and RadioGlyph.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(StartExpression):
                        this.StartExpression = property.DeserializeString();
                        break;

                    case nameof(EndExpression):
                        this.EndExpression = property.DeserializeString();
                        break;

                    case nameof(Icon):
                        this.Icon = property.DeserializeEnum<Report.Helpers.StiFontIcons>();
                        break;
                }
            }
        }

        /// <summary>
        /// JObject.Parse throws on malformed text, or on JSON whose root is not an object, before
        /// any property is assigned.
        /// </summary>
        public static StiIndicatorIconRange LoadFromJson(string json)
        {
            var iconRange = new StiIndicatorIconRange();
            iconRange.LoadFromJsonObject(JObject.Parse(json));

            return iconRange;
        }

        public static StiIndicatorIconRange LoadFromJson(JObject json)
        {
            var iconRange = new StiIndicatorIconRange();
            iconRange.LoadFromJsonObject(json);

            return iconRange;
        }

        /// <summary>
        /// Serializes the whole object by reflection rather than through SaveToJsonObject, so the
        /// output follows the public members and the shared serializer settings.
        /// </summary>
        public virtual string SaveToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Joins the raw expressions with a spaced hyphen, so the defaults give "0 - 100". A null
        /// expression becomes empty text in the concatenation.
        /// </summary>
        public string GetStringRepresentation()
        {
            return this.StartExpression + " - " + this.EndExpression;
        }
        #endregion

        #region IStiIndicatorIconRange
        [Base.Serializing.StiSerializable]
        [DefaultValue(Report.Helpers.StiFontIcons.RadioGlyph)]
        [TypeConverter(typeof(Base.Localization.StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public Report.Helpers.StiFontIcons Icon { get; set; } = Report.Helpers.StiFontIcons.RadioGlyph;

        [Base.Serializing.StiSerializable(Base.Serializing.StiSerializeTypes.SerializeToDesigner | Base.Serializing.StiSerializeTypes.SerializeToSaveLoad | Base.Serializing.StiSerializeTypes.SerializeToDocument)]
        [DefaultValue("0")]
        public string StartExpression { get; set; } = "0";

        [Base.Serializing.StiSerializable(Base.Serializing.StiSerializeTypes.SerializeToDesigner | Base.Serializing.StiSerializeTypes.SerializeToSaveLoad | Base.Serializing.StiSerializeTypes.SerializeToDocument)]
        [DefaultValue("100")]
        public string EndExpression { get; set; } = "100";
        #endregion

        #region Constructors
        /// <summary>
        /// The parameter order icon, start, end must match the type list in the converter's
        /// GetConstructor call. Otherwise the converter finds no constructor and falls back to the
        /// base conversion.
        /// </summary>
        public StiIndicatorIconRange(Report.Helpers.StiFontIcons icon, string start, string end)
        {
            this.Icon = icon;
            this.StartExpression = start;
            this.EndExpression = end;
        }

        public StiIndicatorIconRange()
        {
        }
        #endregion
    }
}
