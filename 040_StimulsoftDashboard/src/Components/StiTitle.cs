/*
 * Holds the settings of a dashboard title (text, colors, font, horizontal alignment, visibility,
 * text size mode and padding) and moves them to and from a Newtonsoft JObject. SaveToJsonObject
 * writes every property through helper extensions that receive each property's default value.
 * LoadFromJsonObject overlays only the properties it recognizes onto the current instance, so
 * anything absent from the JSON keeps its present value. CreateFromJsonObject joins the two steps
 * for a fresh instance. The private ShouldSerialize methods let designer serialization decide when
 * a property differs from its default, and Clone and Equals give a shallow copy and a partial
 * value comparison.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.Drawing;
using Font = System.Drawing.Font;
using UITypeEditor = System.Drawing.Design.UITypeEditor;

namespace Stimulsoft.Dashboard.Components
{
    [JsonObject]
    [TypeConverter(typeof(StiTitleConverter))]
    [RefreshProperties(RefreshProperties.All)]
    public class StiTitle : ICloneable, IStiJsonReportObject, IStiTitle, Stimulsoft.Report.Dashboard.IStiTitlePadding
    {
        #region IStiJsonReportObject

        /// <summary>
        /// Each call passes the same default the property has in its initializer (Transparent for
        /// both colors, true, Center, Wrap), and the font helper is the one named for Arial 11. The
        /// mode is forwarded only to the padding, which is given zero for all four sides.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyString(nameof(Text), this.Text);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Transparent);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, Color.Transparent);
            jObject.AddPropertyBool(nameof(Visible), Visible, true);
            jObject.AddPropertyFontArial11(nameof(Font), Font);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiHorAlignment.Center);
            jObject.AddPropertyEnum(nameof(SizeMode), SizeMode, StiTextSizeMode.Wrap);
            jObject.AddPropertyJObject(nameof(Padding), Padding.SaveToJsonObject(mode, 0, 0, 0, 0));

            return jObject;
        }

        /// <summary>
        /// Property names are matched exactly, and unknown names fall through the switch without
        /// effect. Because nothing is reset first, loading onto an existing title merges with its
        /// current values rather than replacing them.
        /// </summary>
        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Text):
                        this.Text = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Visible):
                        this.Visible = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Font):
                        // The current Font is passed in along with the property, so the helper has
                        // the existing font to work from when it reads the stored value.
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;

                    case nameof(ForeColor):
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(BackColor):
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(HorAlignment):
                        this.HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiHorAlignment>(property);
                        break;

                    case nameof(SizeMode):
                        this.SizeMode = StiJsonReportObjectHelper.DeserializeEnum<StiTextSizeMode>(property);
                        break;

                    case nameof(Padding):
                        // The padding object is loaded in place rather than replaced; the "as"
                        // cast yields null when the JSON value is not an object.
                        Padding.LoadFromJsonObject(property.Value as JObject);
                        break;
                }
            }
        }

        /// <summary>
        /// Starts from a new title whose initializers supply the defaults, then lets the JSON
        /// override only the properties it contains.
        /// </summary>
        internal static StiTitle CreateFromJsonObject(JObject jObject)
        {
            var title = new StiTitle();
            title.LoadFromJsonObject(jObject);
            return title;
        }
        #endregion

        /// <summary>
        /// MemberwiseClone copies fields only, so the clone shares the same Font and
        /// StiTitlePadding instances as the source. LoadFromJsonObject fills Padding in place, so a
        /// padding loaded into either title is seen by both.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        #region Properties
        /// <summary>
        /// Created eagerly so that LoadFromJsonObject and SaveToJsonObject can call into Padding on
        /// a title built with the parameterless constructor.
        /// </summary>
        private StiTitlePadding padding = new StiTitlePadding();
        /// <summary>
        /// Gets or sets title padding.
        /// </summary>
        [StiSerializable]
        [Description("Specifies the interior spacing of the title.")]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(typeof(StiPadding), "0,0,0,0")]
        [Browsable(false)]
        public virtual StiTitlePadding Padding
        {
            get
            {
                return this.padding;
            }
            set
            {
                if (this.padding != value)
                {
                    this.padding = value;
                }
            }
        }
        /// <summary>
        /// Padding is serialized when it is null or when its IsDefault check reports non-default
        /// spacing.
        /// </summary>
        private bool ShouldSerializePadding()
        {
            return this.Padding == null || !this.Padding.IsDefault;
        }

        /// <summary>
        /// Gets or sets title text alignment.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(StiHorAlignment.Center)]
        [Description("Gets or sets title text alignment.")]
        public StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Center;

        /// <summary>
        /// Gets or set font which will be used for title drawing. 
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or set font which will be used for title drawing.")]
        public Font Font { get; set; } = new Font("Arial", 11f);

        /// <summary>
        /// Font has no DefaultValue attribute, so this check alone defines its default: Arial at 11
        /// points with the default (regular) style. For example, Arial 12 or Arial 11 Bold returns
        /// true, while a null font also returns true.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return this.Font == null || this.Font.Name != "Arial" || this.Font.SizeInPoints != 11f || this.Font.Style != default;
        }

        /// <summary>
        /// Gets or sets a back color.
        /// </summary>        
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets a back color.")]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color BackColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Matches the Transparent DefaultValue, so only a non-transparent back color is written.
        /// </summary>
        private bool ShouldSerializeBackColor()
        {
            return this.BackColor != Color.Transparent;
        }

        /// <summary>
        /// The foreground color of this component, which is used to display text.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("The foreground color of this component, which is used to display text.")]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color ForeColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Same rule as BackColor: Transparent counts as unset and is not serialized.
        /// </summary>
        private bool ShouldSerializeForeColor()
        {
            return this.ForeColor != Color.Transparent;
        }

        /// <summary>
        /// Gets or sets title text.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets title text.")]
        [DefaultValue("")]
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets visibility of title.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(true)]
        [Description("Gets or sets visibility of title.")]
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Specifies how the text output in the component area depends on the text size.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Standard)]
        [Description("Specifies how the text output in the component area depends on the text size.")]
        [DefaultValue(StiTextSizeMode.Wrap)]
        public StiTextSizeMode SizeMode { get; set; } = StiTextSizeMode.Wrap;

        #endregion

        public StiTitle()
        {
        }

        /// <summary>
        /// Assigns every property straight from the arguments, so a null font or padding passed
        /// here is stored as given and replaces the defaults from the initializers.
        /// </summary>
        public StiTitle(string text, Color foreColor, Color backColor, Font font, StiHorAlignment alignment, bool visible, StiTextSizeMode sizeMode, StiTitlePadding padding)
        {
            this.Text = text;
            this.ForeColor = foreColor;
            this.BackColor = backColor;
            this.Font = font;
            this.HorAlignment = alignment;
            this.Visible = visible;
            this.SizeMode = sizeMode;
            this.Padding = padding;
        }
        
        #region Methods
        /// <summary>
        /// Two titles are equal when their back color, fore color, alignment, text and visibility
        /// match and their fonts return the same hash code. SizeMode and Padding are not part of
        /// the comparison, so titles differing only in those compare as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is StiTitle cmp))
                return false;

            return
                cmp.BackColor == this.BackColor &&
                cmp.Font.GetHashCode() == this.Font.GetHashCode() &&
                cmp.ForeColor == this.ForeColor &&
                cmp.HorAlignment == this.HorAlignment &&
                cmp.Text == this.Text &&
                cmp.Visible == this.Visible;
        }

        /// <summary>
        /// Returns the object hash inherited from System.Object, which depends on the instance
        /// rather than on the properties compared in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
