/*
 * Describes one conditional-formatting rule for a pivot table element. The rule names the meters
 * and value to test (KeyValueMeter, DestinationValueMeter, Condition, DataType, Value), TopN
 * settings, and the colors, font and icon to apply when it matches. SaveToJsonObject and
 * LoadFromJsonObject round-trip the settings, passing each property's default to the JSON writers;
 * loading assigns only the properties present. IconSize lazily computes and caches the icon's
 * pixel size, and the Icon and CustomIcon setters clear that cache. GetIcon relies on the cached
 * size to render a font icon, or rescales a custom icon, into image bytes. GetUniqueCode folds the
 * settings into a single hash.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Image.Design;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Font = System.Drawing.Font;
using Graphics = System.Drawing.Graphics;
using Bitmap = System.Drawing.Bitmap;
using SolidBrush = System.Drawing.SolidBrush;


namespace Stimulsoft.Dashboard.Components.PivotTable
{
    /// <summary>
    /// The parameterized constructor at the end takes all twenty settings in one call. The
    /// parameterless one keeps the property initializers.
    /// </summary>
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiPivotTableElementCondition : Report.Dashboard.IStiPivotTableElementCondition, IStiJsonReportObject, ICloneable
    {
        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // GetType().Name records the runtime type, so a derived class writes its own name
            // rather than this one.
            jObject.AddPropertyIdent("Ident", GetType().Name);
            // The third argument of each writer below is the property's default. For most
            // properties it equals the initializer further down (for example TopNCount 5,
            // TopNConditionTotal true, IconColor Maroon). Changing a default therefore means
            // changing both places.
            jObject.AddPropertyStringNullOrEmpty(nameof(KeyValueMeter), KeyValueMeter);
            jObject.AddPropertyStringNullOrEmpty(nameof(DestinationValueMeter), DestinationValueMeter);
            jObject.AddPropertyStringNullOrEmpty(nameof(MeasureField), MeasureField);
            jObject.AddPropertyBool(nameof(TopNConditionCell), TopNConditionCell, false);
            jObject.AddPropertyBool(nameof(TopNConditionHeader), TopNConditionHeader, false);
            jObject.AddPropertyBool(nameof(TopNConditionTotal), TopNConditionTotal, true);
            jObject.AddPropertyEnum(nameof(Condition), Condition, Report.Components.StiFilterCondition.EqualTo);
            jObject.AddPropertyEnum(nameof(DataType), DataType, Report.Components.StiFilterDataType.String);
            jObject.AddPropertyEnum(nameof(ConditionType), ConditionType, default(Report.Dashboard.StiPivotTableConditionType));
            jObject.AddPropertyEnum(nameof(TopNMode), TopNMode, StiDataTopNMode.UpCount);
            jObject.AddPropertyInt(nameof(TopNCount), TopNCount, 5);
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value);
            jObject.AddPropertyColor(nameof(TextColor), TextColor, Color.Black);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, Color.Transparent);
            jObject.AddPropertyFontArial8(nameof(Font), Font);
            jObject.AddPropertyEnum(nameof(Permissions), Permissions, Report.Components.StiConditionPermissions.All);
            jObject.AddPropertyEnum(nameof(IconAlignment), IconAlignment, default(Report.Dashboard.StiIconAlignment));
            jObject.AddPropertyColor(nameof(IconColor), IconColor, Color.Maroon);
            jObject.AddPropertyEnum(nameof(Icon), Icon);
            // Only a non-null icon is written, and loading leaves CustomIcon null when the key is
            // absent.
            if (CustomIcon != null)
                jObject.AddPropertyByteArray(nameof(CustomIcon), CustomIcon);

            return jObject;
        }

        /// <summary>
        /// Only keys present in the JSON are assigned; absent keys keep whatever the object already
        /// holds. Unknown names such as Ident fall through the switch unhandled. Icon and
        /// CustomIcon go through their setters, so loading either one clears the cached IconSize.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Condition):
                        this.Condition = property.DeserializeEnum<Report.Components.StiFilterCondition>();
                        break;

                    case nameof(ConditionType):
                        this.ConditionType = property.DeserializeEnum<Report.Dashboard.StiPivotTableConditionType>();
                        break;

                    case nameof(TopNMode):
                        this.TopNMode = property.DeserializeEnum<StiDataTopNMode>();
                        break;

                    case nameof(DataType):
                        this.DataType = property.DeserializeEnum<Report.Components.StiFilterDataType>();
                        break;

                    case nameof(KeyValueMeter):
                        this.KeyValueMeter = property.DeserializeString();
                        break;

                    case nameof(TopNConditionCell):
                        this.TopNConditionCell = property.DeserializeBool();
                        break;

                    case nameof(TopNConditionHeader):
                        this.TopNConditionHeader = property.DeserializeBool();
                        break;

                    case nameof(TopNConditionTotal):
                        this.TopNConditionTotal = property.DeserializeBool();
                        break;

                    case nameof(TopNCount):
                        this.TopNCount = property.DeserializeInt();
                        break;

                    case nameof(MeasureField):
                        this.MeasureField = property.DeserializeString();
                        break;

                    case nameof(DestinationValueMeter):
                        this.DestinationValueMeter = property.DeserializeString();
                        break;

                    case nameof(Value):
                        this.Value = property.DeserializeString();
                        break;

                    case nameof(TextColor):
                        this.TextColor = property.DeserializeColor();
                        break;

                    case nameof(BackColor):
                        this.BackColor = property.DeserializeColor();
                        break;

                    case nameof(Font):
                        // The current Font is passed in as the starting value for deserialization.
                        this.Font = property.DeserializeFont(this.Font);
                        break;

                    case nameof(Permissions):
                        this.Permissions = property.DeserializeEnum<Report.Components.StiConditionPermissions>();
                        break;

                    case nameof(IconAlignment):
                        this.IconAlignment = property.DeserializeEnum<Report.Dashboard.StiIconAlignment>();
                        break;

                    case nameof(Icon):
                        this.Icon = property.DeserializeEnum<Report.Helpers.StiFontIcons>();
                        break;

                    case nameof(CustomIcon):
                        this.CustomIcon = property.DeserializeByteArray();
                        break;

                    case nameof(IconColor):
                        this.IconColor = property.DeserializeColor();
                        break;
                }
            }
        }

        /// <summary>
        /// Starting from a new instance means every key missing from the JSON keeps its initializer
        /// default.
        /// </summary>
        public static StiPivotTableElementCondition LoadFromJson(JObject json)
        {
            var condition = new StiPivotTableElementCondition();
            condition.LoadFromJsonObject(json);
            return condition;
        }
        #endregion IStiJsonReportObject

        #region ICloneable.Clone
        /// <summary>
        /// MemberwiseClone shares the byte array and the Font between copies. Replacing both with
        /// copies lets the clone be edited without touching the original. Assigning through the
        /// CustomIcon setter also clears the clone's copied iconSize cache.
        /// </summary>
        public virtual object Clone()
        {
            var obj = this.MemberwiseClone() as StiPivotTableElementCondition;
            obj.CustomIcon = this.CustomIcon?.Clone() as byte[];
            obj.Font = this.Font?.Clone() as Font;

            return obj;
        }
        #endregion ICloneable.Clone

        /// <summary>
        /// Point size used both to measure font icons in IconSize and to draw them in GetIcon.
        /// </summary>
        private const float IconFontSize = 13;

        private byte[] customIcon;
        /// <summary>
        /// The setter clears iconSize so the next IconSize read decodes the new bytes.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        [TypeConverter(typeof(StiImageBytesConverter))]
        public byte[] CustomIcon
        {
            get
            {
                return this.customIcon;
            }
            set
            {
                this.customIcon = value;
                this.iconSize = null;
            }
        }

        [StiSerializable]
        [DefaultValue(default(Stimulsoft.Report.Dashboard.StiIconAlignment))]
        public Stimulsoft.Report.Dashboard.StiIconAlignment IconAlignment { get; set; }

        [DefaultValue(Stimulsoft.Report.Components.StiFilterCondition.EqualTo)]
        [StiSerializable]
        public Stimulsoft.Report.Components.StiFilterCondition Condition { get; set; }

        [DefaultValue("")]
        [StiSerializable]
        public string Value { get; set; }

        [DefaultValue("")]
        [StiSerializable]
        public string KeyValueMeter { get; set; }

        /// <summary>
        /// Backing field for DestinationValueMeter. When it is null or empty, the getter returns
        /// KeyValueMeter instead. For example, with KeyValueMeter "A" and no destination set, the
        /// getter returns "A". SaveToJsonObject then writes "A", so a reloaded condition has the
        /// field set explicitly.
        /// </summary>
        private string destinationValueMeter;
        [DefaultValue("")]
        [StiSerializable]
        public string DestinationValueMeter
        {
            get
            {
                if (string.IsNullOrEmpty(this.destinationValueMeter))
                    return this.KeyValueMeter;
                return this.destinationValueMeter;
            }
            set
            {
                this.destinationValueMeter = value;
            }
        }

        /// <summary>
        /// True when the settings equal the initial values. Because of the fallback,
        /// DestinationValueMeter counts as empty only when both meter fields are empty.
        /// MeasureField must be exactly "", so null fails the test. BackColor, Font, Permissions
        /// and ConditionType are not part of this test.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                return
                    TextColor == Color.Black &&
                    Condition == Report.Components.StiFilterCondition.EqualTo &&
                    DataType == Report.Components.StiFilterDataType.String &&
                    string.IsNullOrEmpty(Value) &&
                    MeasureField == "" &&
                    !TopNConditionCell &&
                    !TopNConditionHeader &&
                    TopNConditionTotal &&
                    TopNCount == 5 &&
                    TopNMode == StiDataTopNMode.UpCount &&
                    string.IsNullOrEmpty(KeyValueMeter) &&
                    string.IsNullOrEmpty(DestinationValueMeter) &&
                    Icon == Report.Helpers.StiFontIcons.None &&
                    IconAlignment == Report.Dashboard.StiIconAlignment.Left &&
                    IconColor == Color.Maroon &&
                    CustomIcon == null;
            }
        }

        /// <summary>
        /// Cached icon size. A null value means it has not been computed yet.
        /// </summary>
        private Size? iconSize;
        /// <summary>
        /// Computed on first read. A custom icon yields its decoded image size in pixels; otherwise
        /// the glyph for Icon is measured in the icon font at IconFontSize. Any exception is
        /// swallowed and leaves the cache null, so the result is null and the next read tries
        /// again.
        /// </summary>
        public Size? IconSize
        {
            get
            {
                try
                {
                    // Setting Icon or CustomIcon clears the cached size.
                    if (!iconSize.HasValue)
                    {
                        if (customIcon != null)
                        {
                            // detect custom icon size
                            using (var stream = new MemoryStream(customIcon))
                            {
                                // Only the size is kept; the stream and image are disposed
                                // straight away.
                                using (var image = System.Drawing.Image.FromStream(stream))
                                    this.iconSize = image.Size; 
                            }
                        }
                        else
                        {
                            // calculate icon size for font icon
                            var factor = StiScale.Factor;

                            // The 1x1 bitmap exists only to obtain a Graphics object for
                            // measuring.
                            using (var bmp = new Bitmap(1, 1))
                            {
                                using (var g = Graphics.FromImage(bmp))
                                {
                                    using (var font = new Font(Report.Helpers.StiFontIconsHelper.GetFontFamilyIcons(), IconFontSize))
                                    {
                                        var size = Stimulsoft.Base.Drawing.StiTextDrawing.MeasureString(g, Stimulsoft.Report.Helpers.StiFontIconsHelper.GetContent(Icon), font);
                                        // Dividing by the scale factor stores an unscaled size.
                                        // For example, a 40x36 measurement at factor 2 becomes
                                        // 20x18, and GetIcon multiplies it back when drawing.
                                        size.Width /= (float)factor;
                                        size.Height /= (float)factor;
                                        this.iconSize = size.ToSize();
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                return this.iconSize;
            }
        }

        [DefaultValue(default(Report.Dashboard.StiPivotTableConditionType))]
        [StiSerializable]
        [Browsable(false)]
        [TypeConverter(typeof(StiEnumConverter))]
        public Report.Dashboard.StiPivotTableConditionType ConditionType { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public bool TopNConditionCell { get; set; }

        [StiSerializable]
        [Browsable(false)]
        public bool TopNConditionHeader { get; set; }

        /// <summary>
        /// Returns the icon as image bytes, or null when decoding or drawing fails. A custom icon
        /// is returned unchanged at scale factor 1 or when exporting; otherwise it is resized by
        /// the factor, so a 16x16 image at factor 1.5 becomes 24x24. Without a custom icon, the
        /// Icon glyph is drawn into a transparent bitmap sized from IconSize.
        /// </summary>
        public byte[] GetIcon(bool isExporting)
        {
            if (this.CustomIcon != null)
            {
                if (StiScale.Factor == 1 || isExporting)
                    return this.CustomIcon;

                try
                {
                    using (var stream = new MemoryStream(this.customIcon))
                    using (var image = System.Drawing.Image.FromStream(stream))
                    {
                        var resizedImage = Stimulsoft.Base.Drawing.StiImageUtils.ResizeImage(
                            image,
                            (int)(image.Width * StiScale.Factor),
                            (int)(image.Height * StiScale.Factor));
                        return Stimulsoft.Base.Drawing.StiImageConverter.ImageToBytes(resizedImage);
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }

            try
            {
                // Exporting draws at unscaled size; screen output is multiplied by the current
                // scale factor.
                var factor = isExporting ? 1 : StiScale.Factor;

                // IconSize.Value throws when the size could not be computed. The catch below turns
                // that into a null result.
                using (var image = new Bitmap((int)(this.IconSize.Value.Width * factor), (int)(this.IconSize.Value.Height * factor), PixelFormat.Format32bppArgb))
                using (var g = Graphics.FromImage(image))
                {
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                    // When exporting, the font size is divided by the factor and truncated to an
                    // int. For example, at factor 2 the size is (int)6.5 = 6; otherwise it stays
                    // 13.
                    using (var font = new Font(Report.Helpers.StiFontIconsHelper.GetFontFamilyIcons(), (int)(IconFontSize / (isExporting ? StiScale.Factor : 1))))
                    using (var brush = new SolidBrush(this.IconColor))
                        g.DrawString(Stimulsoft.Report.Helpers.StiFontIconsHelper.GetContent(Icon), font, brush, 0, 0);

                    return Stimulsoft.Base.Drawing.StiImageConverter.ImageToBytes(image);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Combines settings with the multiply-by-397-then-xor pattern, which wraps on overflow in
        /// the default unchecked context. Null or empty strings and a null Font add nothing.
        /// Because DestinationValueMeter falls back to KeyValueMeter, an unset destination hashes
        /// the key twice. CustomIcon contributes the array's reference-based hash, not its
        /// contents, so a clone with its copied array usually gets a different code.
        /// </summary>
        public virtual int GetUniqueCode()
        {
            var hash = this.KeyValueMeter != null ? this.KeyValueMeter.GetHashCode() : 0;

            if (this.DestinationValueMeter != null)
                hash = (hash * 397) ^ this.DestinationValueMeter.GetHashCode();

            hash = (hash * 397) ^ this.TextColor.GetHashCode();
            hash = (hash * 397) ^ this.BackColor.GetHashCode();
            hash = (hash * 397) ^ (int)this.Condition * 23;
            hash = (hash * 397) ^ (int)this.DataType * 876;
            hash = (hash * 397) ^ this.TopNCount;
            hash = (hash * 397) ^ (this.MeasureField != null ? this.MeasureField.GetHashCode() : 0);
            hash = (hash * 397) ^ (int)this.ConditionType * 624;
            hash = (hash * 397) ^ (int)this.TopNMode * 652;
            hash = (hash * 397) ^ (this.TopNConditionCell.GetHashCode());
            hash = (hash * 397) ^ (this.TopNConditionHeader.GetHashCode());
            hash = (hash * 397) ^ (this.TopNConditionTotal.GetHashCode());

            if (!string.IsNullOrEmpty(this.Value))
                hash = (hash * 397) ^ this.Value.GetHashCode();

            if (this.Font != null)
            {
                hash = (hash * 397) ^ this.Font.Name.GetHashCode();
                hash = (hash * 397) ^ this.Font.Size.GetHashCode();
                hash = (hash * 397) ^ (int)this.Font.Style * 876;
            }

            // The None permission leaves the hash unchanged.
            if (this.Permissions != Report.Components.StiConditionPermissions.None)
                hash = (hash * 397) ^ (int)this.Permissions * 876;

            if (this.customIcon != null)
                hash = (hash * 397) ^ this.CustomIcon.GetHashCode();

            hash = (hash * 397) ^ (int)this.IconAlignment * 654;
            hash = (hash * 397) ^ (int)this.Icon * 623;
            hash = (hash * 397) ^ this.IconColor.GetHashCode();
            return hash;
        }

        [StiSerializable]
        [Description("Gets or sets a color to draw text.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color TextColor { get; set; } = Color.Black;

        [StiSerializable]
        [Description("Gets or sets a color to draw background of text.")]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color BackColor { get; set; } = Color.Transparent;

        [StiSerializable]
        [Description("Gets or sets font of text.")]
        public Font Font { get; set; } = new Font("Arial", 8f);

        [StiSerializable]
        [DefaultValue(Report.Components.StiConditionPermissions.All)]
        public Report.Components.StiConditionPermissions Permissions { get; set; } = Report.Components.StiConditionPermissions.All;

        /// <summary>
        /// Changing the glyph clears the cached IconSize so it is measured again.
        /// </summary>
        [StiSerializable]
        [DefaultValue(Report.Helpers.StiFontIcons.None)]
        public Report.Helpers.StiFontIcons Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                this.icon = value;
                this.iconSize = null;
            }
        }
        private Report.Helpers.StiFontIcons icon = Report.Helpers.StiFontIcons.None;

        [DefaultValue(Report.Components.StiFilterDataType.String)]
        [StiSerializable]
        public Report.Components.StiFilterDataType DataType { get; set; } = Report.Components.StiFilterDataType.String;

        [StiSerializable]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiStyleColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "Maroon")]
        public Color IconColor { get; set; } = Color.Maroon;

        [DefaultValue(default(StiDataTopNMode))]
        [StiSerializable]
        [Browsable(false)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiDataTopNMode TopNMode { get; set; } = StiDataTopNMode.UpCount;

        [DefaultValue(5)]
        [StiSerializable]
        [Browsable(false)]
        public int TopNCount { get; set; } = 5;

        /// <summary>
        /// Initialized to "" so that a new instance satisfies the exact comparison in IsDefault.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets a measure field name.")]
        [Browsable(false)]
        public string MeasureField { get; set; } = "";

        [StiSerializable]
        [Browsable(false)]
        public bool TopNConditionTotal { get; set; } = true;

        /// <summary>
        /// Leaves every property at its initializer value.
        /// </summary>
        public StiPivotTableElementCondition()
        {
        }

        /// <summary>
        /// Assignments go through the property setters, so Icon and CustomIcon clear the size
        /// cache. An empty destinationValueMeter makes the getter fall back to keyValueMeter.
        /// Arguments are stored as given, including null font or strings.
        /// </summary>
        [StiUniversalConstructor("Condition")]
        public StiPivotTableElementCondition(string keyValueMeter, string destinationValueMeter, Report.Components.StiFilterDataType dataType, Report.Components.StiFilterCondition condition,
            string value, Font font, Color textColor, Color backColor, Report.Components.StiConditionPermissions permissions,
            Report.Helpers.StiFontIcons icon, Report.Dashboard.StiIconAlignment iconAlignment, byte[] customIcon, Color iconColor, Report.Dashboard.StiPivotTableConditionType conditionType, int topNCount,
            string measureField, StiDataTopNMode topNMode, bool topNConditionCell, bool topNConditionHeader, bool topNConditionTotal)
        {
            this.KeyValueMeter = keyValueMeter;
            this.DestinationValueMeter = destinationValueMeter;
            this.DataType = dataType;
            this.Condition = condition;
            this.Value = value;
            this.Font = font;
            this.TextColor = textColor;
            this.BackColor = backColor;
            this.Permissions = permissions;
            this.Icon = icon;
            this.IconAlignment = iconAlignment;
            this.CustomIcon = customIcon;
            this.IconColor = iconColor;
            this.ConditionType = conditionType;
            this.TopNCount = topNCount;
            this.MeasureField = measureField;
            this.TopNMode = topNMode;
            this.TopNConditionCell = topNConditionCell;
            this.TopNConditionHeader = topNConditionHeader;
            this.TopNConditionTotal = topNConditionTotal;
        }
    }
}
