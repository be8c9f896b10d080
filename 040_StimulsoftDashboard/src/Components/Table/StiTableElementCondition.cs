/*
 * Describes one conditional-formatting rule of a dashboard table. KeyDataFieldMeters names the
 * source columns that are tested, and KeyDestinationMeters names the columns that receive the
 * style. DataType, Condition, Value and IsExpression define the test, and the font, colors and
 * icon are applied when it holds, gated by the Permissions flags. SaveToJsonObject and
 * LoadFromJsonObject convert the rule to and from a JObject, and the static LoadFromJson overlays
 * stored keys onto a fresh instance's initializer defaults. Clone gives the copy its own key
 * arrays, icon bytes and Font, while the legacy KeyValueMeters maps one key list onto both split
 * lists.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Image.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Components.Table
{
    [TypeConverter(typeof(StiTableElementConditionConverter))]
    public class StiTableElementCondition : IStiJsonReportObject, ICloneable, IStiTableElementCondition
    {
        #region Constants
        private const float IconFontSize = 13f;
        #endregion

        /// <summary>
        /// Writes Ident with the runtime type name, so a subclass records its own name, then each
        /// stored property; the third argument given to the enum and color helpers is the
        /// property's initializer value. KeyValueMeters is never written, only the two split key
        /// lists.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", GetType().Name);
            jObject.AddPropertyStringArray(nameof(KeyDataFieldMeters), KeyDataFieldMeters);
            jObject.AddPropertyStringArray(nameof(KeyDestinationMeters), KeyDestinationMeters);
            jObject.AddPropertyEnum(nameof(DataType), DataType, StiFilterDataType.Numeric);
            jObject.AddPropertyEnum(nameof(Condition), Condition, StiFilterCondition.EqualTo);
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);
            jObject.AddPropertyBool(nameof(IsExpression), IsExpression);
            jObject.AddPropertyEnum(nameof(Permissions), Permissions, StiTableConditionPermissions.All);
            jObject.AddPropertyFontArial8(nameof(Font), Font);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Black);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, Color.Transparent);
            jObject.AddPropertyEnum(nameof(IconAlignment), IconAlignment, StiIconAlignment.Left);
            jObject.AddPropertyColor(nameof(IconColor), IconColor, Color.Maroon);
            jObject.AddPropertyEnum(nameof(Icon), Icon);

            // The icon bytes are added only when present, so a rule without a custom image has no
            // CustomIcon key, and loading it leaves the property at null.
            if (CustomIcon != null)
            {
                jObject.AddPropertyByteArray(nameof(CustomIcon), CustomIcon);
            }

            return jObject;
        }

        /// <summary>
        /// Applies each JSON property by name onto the current instance. Unknown names are ignored
        /// and absent ones keep their present values, which is why LoadFromJson starts from a new
        /// default instance.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    // Legacy key list: its setter writes the array into both KeyDataFieldMeters
                    // and KeyDestinationMeters. Properties are applied in JSON order, so a split
                    // list that appears before this key is overwritten, and one that appears after
                    // it wins.
                    case nameof(KeyValueMeters):
                        this.KeyValueMeters = StiJsonReportObjectHelper.DeserializeStringArray(property);
                        break;

                    case nameof(KeyDataFieldMeters):
                        this.KeyDataFieldMeters = StiJsonReportObjectHelper.DeserializeStringArray(property);
                        break;

                    case nameof(KeyDestinationMeters):
                        this.KeyDestinationMeters = StiJsonReportObjectHelper.DeserializeStringArray(property);
                        break;

                    case nameof(DataType):
                        this.DataType = StiJsonReportObjectHelper.DeserializeEnum<StiFilterDataType>(property);
                        break;

                    case nameof(Condition):
                        this.Condition = StiJsonReportObjectHelper.DeserializeEnum<StiFilterCondition>(property);
                        break;

                    case nameof(Value):
                        this.Value = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Permissions):
                        this.Permissions = StiJsonReportObjectHelper.DeserializeEnum<StiTableConditionPermissions>(property);
                        break;

                    case nameof(IsExpression):
                        this.IsExpression = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Font):
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;

                    case nameof(ForeColor):
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(BackColor):
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(IconAlignment):
                        this.IconAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiIconAlignment>(property);
                        break;

                    case nameof(Icon):
                        this.Icon = StiJsonReportObjectHelper.DeserializeEnum<StiFontIcons>(property);
                        break;

                    case nameof(CustomIcon):
                        this.CustomIcon = StiJsonReportObjectHelper.DeserializeByteArray(property);
                        break;

                    case nameof(IconColor):
                        this.IconColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns copy of this StiTableElementCondition.
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone copies value fields and shares references. The next lines replace
            // the reference fields that can be changed in place, so the copy and the original
            // never share them; a null array, icon or font stays null through the ?. operator.
            var copy = this.MemberwiseClone() as StiTableElementCondition;

            // Array.Clone gives a new array holding the same strings; strings are immutable, so
            // this shallow copy is enough.
            copy.KeyDataFieldMeters = this.KeyDataFieldMeters?.Clone() as string[];
            copy.KeyDestinationMeters = this.KeyDestinationMeters?.Clone() as string[];

            copy.CustomIcon = this.CustomIcon?.Clone() as byte[];
            copy.Font = this.Font?.Clone() as System.Drawing.Font;

            return copy;
        }

        /// <summary>
        /// Gets or sets an array of column keys in which the condition is executed.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        [Obsolete("'KeyValueMeters' property of the table element condition is obsolete! Please use 'KeyDataFieldMeters' and 'KeyDestinationMeters' properties instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string[] KeyValueMeters
        {
            // The getter reports only the data-field list, which can differ from the destination
            // list once either split property has been set on its own.
            get
            {
                return this.KeyDataFieldMeters;
            }
            set
            {
                // Both properties receive the same array reference, so they share one instance
                // until one is reassigned; Clone gives the copy two separate arrays.
                this.KeyDataFieldMeters = value;
                this.KeyDestinationMeters = value;
            }
        }

        /// <summary>
        /// Gets or sets an array of column source keys on which the condition is checked.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public string[] KeyDataFieldMeters { get; set; } = new string[0];

        /// <summary>
        /// Gets or sets an array of column destination keys to which the condition is applied.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public string[] KeyDestinationMeters { get; set; } = new string[0];

        /// <summary>
        /// Gets or sets a type of data.
        /// </summary>
        [DefaultValue(StiFilterDataType.Numeric)]
        [StiSerializable]
        public StiFilterDataType DataType { get; set; } = StiFilterDataType.Numeric;

        /// <summary>
        /// Gets or sets a condition of the active filter.
        /// </summary>
        [DefaultValue(StiFilterCondition.EqualTo)]
        [StiSerializable]
        public StiFilterCondition Condition { get; set; } = StiFilterCondition.EqualTo;

        /// <summary>
        /// Gets or sets the value that will be compared with data.
        /// </summary>
        [DefaultValue("")]
        [StiSerializable]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the flag that this is the expression.
        /// </summary>
        [DefaultValue(false)]
        [StiSerializable]
        public bool IsExpression { get; set; } = false;

        /// <summary>
        /// Gets or sets condition permissions.
        /// </summary>
        [StiSerializable]
        public StiTableConditionPermissions Permissions { get; set; } = StiTableConditionPermissions.All;

        /// <summary>
        /// Gets or sets a value of the report element font.
        /// </summary>
        [StiSerializable]
        public System.Drawing.Font Font { get; set; } = new System.Drawing.Font("Arial", 8);

        /// <summary>
        /// Gets or sets a value of the element text color.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets a value of the report element background color.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color BackColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Icon settings are not gated by Permissions: the helper's getIconCondition returns the
        /// first matching rule whatever its flags.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFontIcons.None)]
        public StiFontIcons Icon { get; set; } = StiFontIcons.None;

        /// <summary>
        /// Raw image bytes of a user-supplied icon, null meaning none. The setter stores the array
        /// as given without copying, while Clone gives the copy its own array.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiImageBytesConverter))]
        [DefaultValue(null)]
        [Browsable(false)]
        public byte[] CustomIcon
        {
            get
            {
                return customIcon;
            }
            set
            {
                customIcon = value;
            }
        }
        private byte[] customIcon;

        /// <summary>
        /// The Maroon initializer matches the default passed when saving and the value IsDefault
        /// expects.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "Maroon")]
        public Color IconColor { get; set; } = Color.Maroon;

        /// <summary>
        /// Has no initializer, so a new instance starts at the enum's zero value.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiIconAlignment.Left)]
        public StiIconAlignment IconAlignment { get; set; }

        /// <summary>
        /// True only when every listed property equals the listed value. The key lists must be null
        /// rather than empty, and Value must be exactly an empty string; Font and Permissions are
        /// not examined.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault =>
            (ForeColor == Color.Black) && (BackColor == Color.Transparent) &&
            (Condition == StiFilterCondition.EqualTo) && (DataType == StiFilterDataType.Numeric) &&
            (Value == "") && !IsExpression &&
            (KeyDataFieldMeters == null && KeyDestinationMeters == null) &&
            (Icon == StiFontIcons.None) && (IconAlignment == StiIconAlignment.Left) &&
            (IconColor == Color.Maroon) && (CustomIcon == null);


        /// <summary>
        /// Factory for reading JSON: the new instance supplies initializer defaults and
        /// LoadFromJsonObject overwrites only the keys present.
        /// </summary>
        public static StiTableElementCondition LoadFromJson(JObject json)
        {
            var condition = new StiTableElementCondition();
            condition.LoadFromJsonObject(json);

            return condition;
        }

        /// <summary>
        /// Leaves every property at its initializer: empty key lists, Numeric, EqualTo, all
        /// permissions, Arial 8, black on transparent, no icon and a maroon icon color; Value
        /// starts as null.
        /// </summary>
        public StiTableElementCondition()
        {
        }

        /// <summary>
        /// Single-key-list form: the same array becomes both the data-field and destination list,
        /// shared as with KeyValueMeters. IsExpression is false and the icon properties keep their
        /// initializers.
        /// </summary>
        public StiTableElementCondition(string[] keyValueMeters, StiFilterDataType dataType,
            StiFilterCondition condition, string value, StiTableConditionPermissions permissions,
            System.Drawing.Font font, Color foreColor, Color backColor)
            : this(keyValueMeters, keyValueMeters, dataType, condition, value, permissions, font, foreColor, backColor, false)
        {
        }

        /// <summary>
        /// Icon, IconAlignment, CustomIcon and IconColor are not set here, so they keep their
        /// initializer values; the arrays and font are stored as given, not copied.
        /// </summary>
        public StiTableElementCondition(string[] keyDataFieldMeters, string[] keyDestinationMeters, StiFilterDataType dataType,
            StiFilterCondition condition, string value, StiTableConditionPermissions permissions,
            System.Drawing.Font font, Color foreColor, Color backColor, bool isExpression)
        {
            this.KeyDataFieldMeters = keyDataFieldMeters;
            this.KeyDestinationMeters = keyDestinationMeters;
            this.DataType = dataType;
            this.Condition = condition;
            this.Value = value;
            this.Permissions = permissions;
            this.Font = font;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
            this.IsExpression = isExpression;
        }

        /// <summary>
        /// Full form including the icon settings; every argument, including the arrays, the font
        /// and the icon bytes, is stored by reference.
        /// </summary>
        public StiTableElementCondition(string[] keyDataFieldMeters, string[] keyDestinationMeters, StiFilterDataType dataType,
            StiFilterCondition condition, string value, StiTableConditionPermissions permissions,
            System.Drawing.Font font, Color foreColor, Color backColor, bool isExpression, StiFontIcons icon, StiIconAlignment iconAlignment, byte[] customIcon, Color iconColor)
        {
            this.KeyDataFieldMeters = keyDataFieldMeters;
            this.KeyDestinationMeters = keyDestinationMeters;
            this.DataType = dataType;
            this.Condition = condition;
            this.Value = value;
            this.Permissions = permissions;
            this.Font = font;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
            this.IsExpression = isExpression;
            this.Icon = icon;
            this.IconAlignment = iconAlignment;
            this.CustomIcon = customIcon;
            this.IconColor = iconColor;
        }
    }
}
