/*
 * Holds one formatting rule for a progress element: a comparison (Condition) of a chosen Field
 * against Value, plus the colors, font and permissions that go with it. SaveToJsonObject writes
 * every property together with its default, and LoadFromJsonObject reads back only the keys it
 * recognizes. IsDefault and ShouldSerializeFont test against the same defaults the property
 * initializers set. The static LoadFromJson and the eight-argument constructor are the two ways to
 * build a populated instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.Progress
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiProgressElementCondition :
        IStiJsonReportObject,
        ICloneable,
        IStiProgressElementCondition
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // Ident records the concrete type name. LoadFromJsonObject has no case for it, so it
            // is ignored when the object is read back.
            jObject.AddPropertyIdent("Ident", GetType().Name);
            jObject.AddPropertyEnum("Condition", Condition, StiFilterCondition.EqualTo);
            jObject.AddPropertyEnum("Field", Field, StiProgressFieldCondition.Value);
            jObject.AddPropertyStringNullOrEmpty("Value", Value);
            jObject.AddPropertyColor("Color", Color, Color.Transparent);
            jObject.AddPropertyEnum("Permissions", Permissions, StiProgressConditionPermissions.All);
            jObject.AddPropertyFontArial8("Font", Font);
            jObject.AddPropertyColor("TextColor", TextColor, Color.Black);
            jObject.AddPropertyColor("TrackColor", TrackColor, Color.Transparent);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Any property name not listed below, including Ident, falls through the switch and is
            // ignored. Properties missing from jObject keep whatever value the instance already
            // holds.
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case "Condition":
                        this.Condition = jProperty.DeserializeEnum<StiFilterCondition>();
                        break;

                    case "Field":
                        this.Field = jProperty.DeserializeEnum<StiProgressFieldCondition>();
                        break;

                    case "Value":
                        this.Value = jProperty.DeserializeString();
                        break;

                    case "Color":
                        this.Color = jProperty.DeserializeColor();
                        break;

                    case "Permissions":
                        this.Permissions = jProperty.DeserializeEnum<StiProgressConditionPermissions>();
                        break;

                    case "TextColor":
                        this.TextColor = jProperty.DeserializeColor();
                        break;

                    case "TrackColor":
                        this.TrackColor = jProperty.DeserializeColor();
                        break;

                    case "Font":
                        // DeserializeFont is given the current Font as well as the property. On a
                        // fresh instance that is the Arial 8 initializer.
                        this.Font = jProperty.DeserializeFont(this.Font);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public virtual object Clone()
        {
            // The copy is shallow, so a clone and its source share the same Font instance.
            return this.MemberwiseClone();
        }
        #endregion

        #region Properties
        [DefaultValue(StiFilterCondition.EqualTo)]
        [StiSerializable]
        public StiFilterCondition Condition { get; set; }

        [DefaultValue(StiIndicatorFieldCondition.Value)]
        [StiSerializable]
        public StiProgressFieldCondition Field { get; set; }

        [DefaultValue("")]
        [StiSerializable]
        public string Value { get; set; }

        [StiSerializable]
        public StiProgressConditionPermissions Permissions { get; set; } = StiProgressConditionPermissions.All;

        [DefaultValue(typeof(Color), "Black")]
        [StiSerializable]
        public Color TextColor { get; set; } = Color.Black;

        [DefaultValue(typeof(Color), "Transparent")]
        [StiSerializable]
        public Color Color { get; set; } = Color.Transparent;

        [DefaultValue(typeof(Color), "Transparent")]
        [StiSerializable]
        public Color TrackColor { get; set; } = Color.Transparent;

        [StiSerializable]
        public Font Font { get; set; } = new Font("Arial", 8);

        /// <summary>
        /// Returns true when Font differs from Arial, 8 points, regular, and also when Font is
        /// null. For example, Arial 8 Bold returns true because only Style differs.
        /// </summary>
        bool ShouldSerializeFont()
        {
            return this.Font == null || (this.Font.Name != "Arial" || this.Font.SizeInPoints != 8 || this.Font.Style != FontStyle.Regular);
        }

        /// <summary>
        /// True only when the three colors, Condition, the font check and Value all match their
        /// defaults. Field and Permissions take no part in the check.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                // Condition == 0 compares against the enum's zero value rather than a named
                // member.
                return
                    this.Color == Color.Transparent &&
                    this.TextColor == Color.Black &&
                    this.TrackColor == Color.Transparent &&
                    this.Condition == 0 &&
                    !ShouldSerializeFont() &&
                    this.Value == "";
            }
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Starts from a new instance, so any key absent from json leaves that property at its
        /// initializer default, for example TextColor stays Black.
        /// </summary>
        public static StiProgressElementCondition LoadFromJson(JObject json)
        {
            var condition = new StiProgressElementCondition();
            condition.LoadFromJsonObject(json);

            return condition;
        }
        #endregion

        #region Constructors
        public StiProgressElementCondition()
        {
        }

        /// <summary>
        /// Every property is assigned straight from its argument with no checks, so a null font or
        /// value is stored as given. A null font makes ShouldSerializeFont return true.
        /// </summary>
        [StiUniversalConstructor("Condition")]
        public StiProgressElementCondition(StiProgressFieldCondition field, StiFilterCondition condition, string value, StiProgressConditionPermissions permissions, Font font, Color textColor, Color color, Color trackColor)
        {
            this.Field = field;
            this.Condition = condition;
            this.Value = value;
            this.Permissions = permissions;
            this.Font = font;
            this.TextColor = textColor;
            this.Color = color;
            this.TrackColor = trackColor;
        }
        #endregion
    }
}
