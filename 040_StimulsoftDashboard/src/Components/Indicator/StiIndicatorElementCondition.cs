/*
 * Holds one indicator condition: a test made of Field, Condition and Value, together with the
 * icon, target icon, colors, font, alignments and permissions attached to it. The object writes
 * itself to a JObject in SaveToJsonObject and reads itself back in LoadFromJsonObject. The static
 * LoadFromJson starts from a parameterless instance, so absent keys keep their initializer values.
 * Attributes on each property feed the attribute-driven serializer and the designer, and Clone
 * returns a shallow copy.
 */
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Components.Indicator
{
    [TypeConverter(typeof(Base.StiUniversalConverter))]
    public class StiIndicatorElementCondition : IStiJsonReportObject, System.ICloneable, Report.Dashboard.IStiIndicatorElementCondition
    {
        #region IStiJsonReportObject
        /// <summary>
        /// Each Add call gets the property's initializer value as its default argument, for example
        /// StiFilterCondition.EqualTo for Condition and 68,114,196 for IconColor. Keeping these
        /// equal to the initializers keeps a save followed by LoadFromJson consistent if the
        /// helpers leave default values out.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // Ident holds the runtime type name, so a subclass writes its own name.
            // LoadFromJsonObject has no case for this key and skips it.
            jObject.AddPropertyIdent("Ident", GetType().Name);
            jObject.AddPropertyEnum(nameof(Condition), Condition, StiFilterCondition.EqualTo);
            jObject.AddPropertyEnum(nameof(Field), Field, default(Stimulsoft.Report.Dashboard.StiIndicatorFieldCondition));
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);

            jObject.AddPropertyColor(nameof(IconColor), IconColor, System.Drawing.Color.FromArgb(68, 114, 196));
            jObject.AddPropertyEnum(nameof(Icon), Icon, Report.Helpers.StiFontIcons.RadioGlyph);

            jObject.AddPropertyColor(nameof(TargetIconColor), TargetIconColor, System.Drawing.Color.FromArgb(68, 114, 196));
            jObject.AddPropertyEnum(nameof(TargetIcon), TargetIcon, Report.Helpers.StiFontIcons.RadioGlyph);

            // CustomIcon is written only when it is set. On load, a missing key leaves it null
            // because the property has no initializer.
            if (CustomIcon != null)
                jObject.AddPropertyByteArray(nameof(CustomIcon), CustomIcon);

            jObject.AddPropertyEnum(nameof(Permissions), Permissions, Report.Dashboard.StiIndicatorConditionPermissions.All);
            // Font goes through the helper named for Arial 8, the same font the property is
            // initialized to.
            jObject.AddPropertyFontArial8(nameof(Font), Font);
            jObject.AddPropertyColor(nameof(TextColor), TextColor, System.Drawing.Color.Black);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, System.Drawing.Color.Transparent);

            jObject.AddPropertyEnum(nameof(IconAlignment), IconAlignment, Report.Dashboard.StiIconAlignment.Right);
            jObject.AddPropertyEnum(nameof(TargetIconAlignment), TargetIconAlignment, Report.Dashboard.StiIconAlignment.Right);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Properties are applied in JSON order, each assigning one property. Names that match
            // no case, such as Ident, are skipped, and properties absent from the JSON keep their
            // current values rather than being reset.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Condition):
                        this.Condition = property.DeserializeEnum<StiFilterCondition>();
                        break;

                    case nameof(Field):
                        this.Field = property.DeserializeEnum<Stimulsoft.Report.Dashboard.StiIndicatorFieldCondition>();
                        break;

                    case nameof(Value):
                        this.Value = property.DeserializeString();
                        break;

                    case nameof(Icon):
                        this.Icon = property.DeserializeEnum<Report.Helpers.StiFontIcons>();
                        break;

                    case nameof(IconColor):
                        this.IconColor = property.DeserializeColor();
                        break;

                    case nameof(TargetIcon):
                        this.TargetIcon = property.DeserializeEnum<Report.Helpers.StiFontIcons>();
                        break;

                    case nameof(TargetIconColor):
                        this.TargetIconColor = property.DeserializeColor();
                        break;

                    case nameof(CustomIcon):
                        this.CustomIcon = property.DeserializeByteArray();
                        break;

                    case nameof(IconAlignment):
                        this.IconAlignment = property.DeserializeEnum<Report.Dashboard.StiIconAlignment>();
                        break;

                    case nameof(TargetIconAlignment):
                        this.TargetIconAlignment = property.DeserializeEnum<Report.Dashboard.StiIconAlignment>();
                        break;

                    case nameof(Permissions):
                        this.Permissions = property.DeserializeEnum<Report.Dashboard.StiIndicatorConditionPermissions>();
                        break;

                    case nameof(TextColor):
                        this.TextColor = property.DeserializeColor();
                        break;

                    case nameof(BackColor):
                        this.BackColor = property.DeserializeColor();
                        break;

                    case nameof(Font):
                        this.Font = property.DeserializeFont(this.Font);
                        break;
                }
            }
        }
        #endregion

        #region System.ICloneable
        /// <summary>
        /// MemberwiseClone is shallow: the copy shares the same Font object and CustomIcon array.
        /// Changing bytes inside the array shows in both objects, while assigning a new Font or a
        /// new array to one leaves the other unchanged.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region IStiIndicatorElementCondition
        /// <summary>
        /// Designers compare against the DefaultValue attributes below to tell a default from a
        /// changed value and to offer a reset. Permissions and Font carry no such attribute.
        /// </summary>
        [DefaultValue(StiFilterCondition.EqualTo)]
        [Base.Serializing.StiSerializable]
        public StiFilterCondition Condition { get; set; } = StiFilterCondition.EqualTo;

        [DefaultValue(default(Report.Dashboard.StiIndicatorFieldCondition))]
        [Base.Serializing.StiSerializable]
        public Stimulsoft.Report.Dashboard.StiIndicatorFieldCondition Field { get; set; }

        [DefaultValue("")]
        [Base.Serializing.StiSerializable]
        public string Value { get; set; } = "";

        [Base.Serializing.StiSerializable]
        [DefaultValue(Report.Helpers.StiFontIcons.RadioGlyph)]
        public Report.Helpers.StiFontIcons Icon { get; set; } = Report.Helpers.StiFontIcons.RadioGlyph;

        /// <summary>
        /// The Color type converter turns the string "68,114,196" into a color with the same red,
        /// green and blue components as the initializer.
        /// </summary>
        [Base.Serializing.StiSerializable]
        [DefaultValue(typeof(System.Drawing.Color), "68,114,196")]
        public System.Drawing.Color IconColor { get; set; } = System.Drawing.Color.FromArgb(68, 114, 196);

        [Base.Serializing.StiSerializable]
        [DefaultValue(Report.Helpers.StiFontIcons.RadioGlyph)]
        public Report.Helpers.StiFontIcons TargetIcon { get; set; } = Report.Helpers.StiFontIcons.RadioGlyph;

        [Base.Serializing.StiSerializable]
        [DefaultValue(typeof(System.Drawing.Color), "68,114,196")]
        public System.Drawing.Color TargetIconColor { get; set; } = System.Drawing.Color.FromArgb(68, 114, 196);

        /// <summary>
        /// The designer shows CustomIcon through the image-bytes converter. It stays null until a
        /// constructor argument or JSON sets it.
        /// </summary>
        [Base.Serializing.StiSerializable]
        [DefaultValue(null)]
        [TypeConverter(typeof(Stimulsoft.Dashboard.Components.Image.Design.StiImageBytesConverter))]
        public byte[] CustomIcon { get; set; }

        [Base.Serializing.StiSerializable]
        public Stimulsoft.Report.Dashboard.StiIndicatorConditionPermissions Permissions { get; set; } = Report.Dashboard.StiIndicatorConditionPermissions.All;

        [Base.Serializing.StiSerializable]
        [DefaultValue(typeof(System.Drawing.Color), "Transparent")]
        public System.Drawing.Color TextColor { get; set; } = System.Drawing.Color.Black;

        [Base.Serializing.StiSerializable]
        [DefaultValue(typeof(System.Drawing.Color), "Transparent")]
        public System.Drawing.Color BackColor { get; set; } = System.Drawing.Color.Transparent;

        /// <summary>
        /// Each new instance creates its own Font object with this family and size.
        /// </summary>
        [Base.Serializing.StiSerializable]
        public System.Drawing.Font Font { get; set; } = new System.Drawing.Font("Arial", 8);

        [Base.Serializing.StiSerializable]
        [DefaultValue(Stimulsoft.Report.Dashboard.StiIconAlignment.Right)]
        public Stimulsoft.Report.Dashboard.StiIconAlignment IconAlignment { get; set; } = Stimulsoft.Report.Dashboard.StiIconAlignment.Right;

        [Base.Serializing.StiSerializable]
        [DefaultValue(Stimulsoft.Report.Dashboard.StiIconAlignment.Right)]
        public Stimulsoft.Report.Dashboard.StiIconAlignment TargetIconAlignment { get; set; } = Stimulsoft.Report.Dashboard.StiIconAlignment.Right;

        /// <summary>
        /// Returns true when the icon, target icon, both icon colors, both alignments, Condition,
        /// Field and Value still equal their initializer values. CustomIcon, Permissions, Font,
        /// TextColor and BackColor are not compared. Value is tested with == against the empty
        /// string, so a null Value, which the full constructor can store, gives false. Value "5"
        /// with every other field untouched also gives false.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                return
                    this.IconColor == System.Drawing.Color.FromArgb(68, 114, 196) &&
                    this.Icon == Report.Helpers.StiFontIcons.RadioGlyph &&
                    this.TargetIconColor == System.Drawing.Color.FromArgb(68, 114, 196) &&
                    this.TargetIcon == Report.Helpers.StiFontIcons.RadioGlyph &&
                    this.IconAlignment == Report.Dashboard.StiIconAlignment.Right &&
                    this.TargetIconAlignment == Report.Dashboard.StiIconAlignment.Right &&
                    this.Condition == StiFilterCondition.EqualTo &&
                    this.Field == default(Report.Dashboard.StiIndicatorFieldCondition) &&
                    this.Value == "";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a parameterless instance and overlays the JSON, so an empty object yields a
        /// condition equal to a freshly constructed one.
        /// </summary>
        public static StiIndicatorElementCondition LoadFromJson(JObject json)
        {
            var element = new StiIndicatorElementCondition();
            element.LoadFromJsonObject(json);

            return element;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Assigns every property straight from its arguments with no checks. A null font, value or
        /// customIcon is stored as given, replacing the initializer defaults.
        /// </summary>
        [Base.StiUniversalConstructor("Condition")]
        public StiIndicatorElementCondition(
            Report.Dashboard.StiIndicatorFieldCondition field,
            StiFilterCondition condition,
            string value,
            Report.Helpers.StiFontIcons icon,
            System.Drawing.Color iconColor,
            Report.Helpers.StiFontIcons targetIcon,
            System.Drawing.Color targetIconColor,
            byte[] customIcon,
            Report.Dashboard.StiIconAlignment iconAlignment,
            Report.Dashboard.StiIconAlignment targetIconAlignment,
            Report.Dashboard.StiIndicatorConditionPermissions permissions,
            System.Drawing.Font font,
            System.Drawing.Color textColor,
            System.Drawing.Color backColor)
        {
            this.Field = field;
            this.Condition = condition;
            this.Value = value;

            this.TargetIcon = targetIcon;
            this.TargetIconColor = targetIconColor;

            this.Icon = icon;
            this.IconColor = iconColor;

            this.CustomIcon = customIcon;

            this.IconAlignment = iconAlignment;
            this.TargetIconAlignment = targetIconAlignment;

            this.Permissions = permissions;
            this.Font = font;
            this.TextColor = textColor;
            this.BackColor = backColor;
        }
        /// <summary>
        /// Keeps all initializer defaults. LoadFromJson builds its result on this constructor.
        /// </summary>
        public StiIndicatorElementCondition()
        {
        }
        #endregion
    }
}
