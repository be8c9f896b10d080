/*
 * Defines a dashboard button element that can act as a plain or a checkable button and exposes
 * itself as a filter element. It carries text, icons, brushes, font, shadow, corner radius,
 * alignment and per-state appearance. Most state lives in backing fields whose setters call
 * InvokeRefreshControl only when the value actually changes. SaveToJsonObject and
 * LoadFromJsonObject mirror each other by property name, and Clone clones the reference-typed
 * appearance objects so a copy does not share them with its source. The constructor has to run
 * first because IconSet and VisualStates are created there and later filled in place. A
 * fixed-height stretch mode ties Height, MinSize and MaxSize to a grid-aligned height taken from
 * the current page, and copy-style support passes a JSON snapshot through a static hub.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Help;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Components.Button.Design;
using Stimulsoft.Dashboard.Components.Design;
using System.Drawing;
using System.Drawing.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.Button
{
    // Button element; these attributes name, as type strings, its toolbox image, export tool, GDI
    // and WPF painters, designers and visualizers, so those types are resolved by name rather than
    // referenced directly from this class.
    [StiServiceBitmap(typeof(StiElement), $"Stimulsoft.Dashboard.Images.Toolbox.StiButton.png")]
    [StiContextTool(typeof(IStiComponentDesigner))]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiButtonElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiButtonElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiButtonElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiButtonElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiButtonElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiButtonElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiButtonElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiButtonElement :
        StiElement,
        IStiButtonElement,
        IStiDashboardElementStyle,
        IStiFilterElement,
        IStiConvertibleElement,
        IStiFont,
        IStiForeColor,
        IStiBackColor,
        IStiTextFormat,
        IStiCornerRadius,
        IStiSimpleShadow,
        IStiSimpleBorder,
        IStiCopyStyleExt,
        IStiTextHorAlignment,
        IStiVertAlignment,
        IStiWordWrap,
        IStiFixedHeightElement,
        IStiBrush,
        IStiTextBrush
    {
        // Starts from the base clone, then gives the copy its own clones of every reference-typed
        // appearance property. Editing the copy's brushes, font, shadow, corner radius, icon set
        // or visual states therefore leaves the source untouched, and the null-conditionals keep a
        // null source value null on the copy.
        public override object Clone(bool cloneProperties)
        {
            var clone = base.Clone(cloneProperties) as StiButtonElement;
            clone.Brush = this.Brush?.Clone() as StiBrush;
            clone.TextBrush = this.TextBrush?.Clone() as StiBrush;
            clone.IconBrush = this.IconBrush?.Clone() as StiBrush;
            clone.IconSet = this.IconSet?.Clone() as StiButtonElementIconSet;
            clone.Shadow = this.Shadow?.Clone() as StiSimpleShadow;
            clone.Font = this.Font?.Clone() as System.Drawing.Font;
            clone.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;
            // VisualStates is cloned without a null check, so this relies on the constructor
            // having created it.
            clone.VisualStates = VisualStates.Clone() as StiButtonVisualStates;
            // CheckedChangedEvent has no backing field: the getter wraps the source element and
            // the setter copies that wrapper's script onto the clone through Set, so this line
            // moves the script across.
            clone.CheckedChangedEvent = this.CheckedChangedEvent;
            return clone;
        }

        // Writes each button-specific property into the base element's JSON under its nameof key,
        // so these keys must stay in step with the switch in LoadFromJsonObject. The third
        // argument of the helper calls is the property's default, which should match the field
        // initializer, because loading leaves any missing key at the element's initial value.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // The "Button" default here matches the text field initializer.
            jObject.AddPropertyString(nameof(Text), Text, "Button");
            jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Blue);
            jObject.AddPropertyEnum(nameof(Type), Type, StiButtonType.Button);
            jObject.AddPropertyEnum(nameof(ShapeType), ShapeType, StiButtonShapeType.Rectangle);
            jObject.AddPropertyEnum(nameof(Stretch), Stretch, StiButtonStretch.Default);
            jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);
            jObject.AddPropertyStringNullOrEmpty(nameof(Group), Group);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiTextHorAlignment.Center);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, StiVertAlignment.Center);
            jObject.AddPropertyEnum(nameof(IconAlignment), IconAlignment, StiIconAlignment.Center);
            jObject.AddPropertyBool(nameof(WordWrap), WordWrap, true);
            jObject.AddPropertyCornerRadius(nameof(CornerRadius), CornerRadius);
            jObject.AddPropertyShadow(nameof(Shadow), Shadow);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyBrush(nameof(TextBrush), TextBrush);
            jObject.AddPropertyBrush(nameof(IconBrush), IconBrush);
            // The Arial 10 helper pairs with the font field default and with ShouldSerializeFont.
            jObject.AddPropertyFontArial10(nameof(Font), Font);
            jObject.AddPropertyBool(nameof(Checked), Checked);
            jObject.AddPropertyEnum(nameof(InclusionMode), InclusionMode, StiFilterInclusionMode.And);

            // IconSet is written only when it differs from its default; on load a missing key
            // leaves the constructor-made default set in place, so both paths end with the same
            // icons.
            if (IconSet != null && !IconSet.IsDefault)
                jObject.AddPropertyJObject(nameof(IconSet), IconSet.SaveToJsonObject(mode));

            // VisualStates is nested as its own JSON object, produced by its own SaveToJsonObject.
            if (VisualStates != null)
                jObject.AddPropertyJObject(nameof(VisualStates), VisualStates.SaveToJsonObject(mode));

            // Both event objects are written on every save; the CheckedChanged getter builds a
            // fresh wrapper on each read, so that one is never null here.
            jObject.AddPropertyJObject(nameof(ClickEvent), ClickEvent.SaveToJsonObject(mode));
            jObject.AddPropertyJObject(nameof(CheckedChangedEvent), CheckedChangedEvent.SaveToJsonObject(mode));

            return jObject;
        }

        // Base properties are read first, then each JSON property is matched by name. Unknown
        // names are skipped, and properties absent from the JSON keep whatever value the element
        // already had, which for a new element is its field initializer or constructor value.
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Text):
                        Text = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Style):
                        Style = StiJsonReportObjectHelper.DeserializeEnum<StiElementStyleIdent>(property);
                        break;

                    case nameof(Type):
                        Type = StiJsonReportObjectHelper.DeserializeEnum<StiButtonType>(property);
                        break;

                    case nameof(ShapeType):
                        ShapeType = StiJsonReportObjectHelper.DeserializeEnum<StiButtonShapeType>(property);
                        break;

                    case nameof(Stretch):
                        Stretch = StiJsonReportObjectHelper.DeserializeEnum<StiButtonStretch>(property);
                        break;

                    case nameof(Brush):
                        Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(TextBrush):
                        TextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(IconBrush):
                        IconBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(IconSet):
                        // IconSet is filled in place rather than replaced, so it must already
                        // exist; a JSON value that is not an object fails the cast with an
                        // exception.
                        IconSet.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(Font):
                        Font = StiJsonReportObjectHelper.DeserializeFont(property, Font);
                        break;

                    case nameof(CornerRadius):
                        CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(property);
                        break;

                    case nameof(Shadow):
                        Shadow = StiJsonReportObjectHelper.DeserializeSimpleShadow(property);
                        break;

                    case nameof(VisualStates):
                        // VisualStates is also filled in place, keeping its Parent link to this
                        // element set by the constructor.
                        VisualStates.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(CustomStyleName):
                        CustomStyleName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(Group):
                        Group = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(HorAlignment):
                        HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiTextHorAlignment>(property);
                        break;

                    case nameof(VertAlignment):
                        VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property);
                        break;

                    case nameof(IconAlignment):
                        IconAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiIconAlignment>(property);
                        break;

                    case nameof(WordWrap):
                        WordWrap = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Checked):
                        Checked = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ClickEvent):
                        // ClickEvent gets a fresh object that is filled from JSON and then
                        // assigned through the base property.
                        ClickEvent = new StiClickEvent();
                        ClickEvent.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(CheckedChangedEvent):
                        // CheckedChangedEvent is built and filled separately before assignment,
                        // because its setter only copies the script of the given object onto this
                        // element.
                        var checkedChangedEvent = new StiCheckedChangedEvent();
                        checkedChangedEvent.LoadFromJsonObject((JObject)property.Value);
                        CheckedChangedEvent = checkedChangedEvent;
                        break;

                    case nameof(InclusionMode):
                        InclusionMode = StiJsonReportObjectHelper.DeserializeEnum<StiFilterInclusionMode>(property);
                        break;
                }
            }
        }

        #region IStiFixedHeightElement

        // True only for the FixHeight stretch mode; the Stretch setter, MinSize and MaxSize all
        // branch on it.
        [Browsable(false)]
        public bool IsFixedHeight => Stretch == StiButtonStretch.FixHeight;

        #endregion

        #region IStiButtonElement

        // Stored checked flag, which may hold an expression; code that needs the effective state
        // reads IsChecked. Assigning the same value again raises no refresh.
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Button")]
        [StiOrder(110)]
        [TypeConverter(typeof(StiExpressionBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets a value which indicates that this button is checked or not.")]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiExpressionAllowed]
        public virtual bool Checked
        {
            get
            {
                return this.checkedValue;
            }
            set
            {
                if (this.checkedValue != value)
                {
                    this.checkedValue = value;
                    InvokeRefreshControl(nameof(Checked));
                }
            }
        }
        private bool checkedValue;

        [StiSerializable]
        [DefaultValue(StiButtonShapeType.Rectangle)]
        [StiCategory("Button")]
        [StiOrder(270)]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiButtonShapeTypeConverter))]
        [Description("Indicates which shape is used to draw the form of the component.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiButtonShapeTypeEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiButtonShapeType ShapeType { get; set; }

        [StiSerializable]
        [DefaultValue(StiButtonStretch.Default)]
        [StiCategory("Button")]
        [StiOrder(278)]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiButtonStretchConverter))]
        [Description("Describes how the component is resized to fill its allocated space.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiButtonStretchEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiButtonStretch Stretch
        {
            get
            {
                return this.stretch;
            }
            set
            {
                // Unlike most setters here, a change of Stretch raises no refresh of its own.
                if (this.stretch != value)
                {
                    this.stretch = value;

                    // Switching to FixHeight while designing snaps Height at once to the
                    // grid-aligned fixed height. Outside design mode, or without a current page,
                    // Height stays as it is and only MinSize and MaxSize change.
                    if (value == StiButtonStretch.FixHeight && IsDesigning)
                    {
                        var height = GetFixedHeight();

                        if (height != null)
                            Height = height.Value;
                    }
                }
            }
        }
        private StiButtonStretch stretch;

        // RefreshProperties.All makes a property grid re-read every property after the type
        // changes, since other properties may depend on it.
        [StiSerializable]
        [DefaultValue(StiButtonType.Button)]
        [StiCategory("Button")]
        [StiOrder(190)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiButtonTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Describes the type of that component behaviour.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiButtonTypeEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiButtonType Type { get; set; }

        // Return the live IconSet and VisualStates instances, so changes made through the
        // interface act on this element.
        public IStiButtonElementIconSet GetIconSet()
        {
            return IconSet;
        }

        public IStiButtonVisualStates GetVisualStates()
        {
            return VisualStates;
        }
        #endregion

        #region StiButtonElement

        [Description("Shadow settings of the component.")]
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiCategory("Appearance")]
        [StiOrder(269)]
        public StiSimpleShadow Shadow
        {
            get
            {
                return this.shadow;
            }
            set
            {
                if (this.shadow != value)
                {
                    this.shadow = value;
                    InvokeRefreshControl(nameof(Shadow));
                }
            }
        }
        // Starts as a new shadow; ShouldSerializeShadow counts it as changed only when it is null
        // or no longer default.
        private StiSimpleShadow shadow = new StiSimpleShadow();

        // ComponentModel ShouldSerialize convention: a property grid or serializer calls this to
        // decide whether Shadow differs from its default.
        private bool ShouldSerializeShadow()
        {
            return Shadow == null || !Shadow.IsDefault;
        }

        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Blue)]
        [StiCategory("Appearance")]
        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiElementStyleConverter))]
        [Description("Specifies the visual style used to draw this component.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiElementStyleIdent Style
        {
            get
            {
                return this.style;
            }
            set
            {
                if (this.style != value)
                {
                    this.style = value;

                    // Any built-in style clears CustomStyleName through its setter, which raises
                    // its own refresh; the empty name is blank, so that setter does not switch the
                    // style back to Custom. Example: Style = Blue while CustomStyleName is
                    // "MyStyle" ends as Blue with an empty name.
                    if (value != StiElementStyleIdent.Custom)
                        CustomStyleName = string.Empty;

                    InvokeRefreshControl(nameof(Style));
                }
            }
        }
        private StiElementStyleIdent style = StiElementStyleIdent.Blue;

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName
        {
            get
            {
                return this.customStyleName;
            }
            set
            {
                if (this.customStyleName != value)
                {
                    this.customStyleName = value;

                    // A non-blank name writes the style field directly, so no separate Style
                    // refresh runs. A blank name leaves the style unchanged, so clearing the name
                    // while the style is Custom keeps it Custom.
                    if (!string.IsNullOrWhiteSpace(value))
                        this.style = StiElementStyleIdent.Custom;

                    InvokeRefreshControl(nameof(CustomStyleName));
                }
            }
        }
        private string customStyleName = "";
        #endregion

        #region IStiConvertibleElement
        // Empty: converting from another element copies nothing into this button.
        public void ConvertFrom(IStiElement element)
        {
        }
        #endregion

        #region IStiFilterElement
        // General format by default; hidden from the property grid.
        [Browsable(false)]
        public StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();

        // The setter refreshes only when a different list instance is assigned, so rules added to
        // or removed from the existing list raise no refresh.
        private List<StiDataFilterRule> userFilters = new List<StiDataFilterRule>();
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> UserFilters
        {
            get
            {
                return this.userFilters;
            }
            set
            {
                if (this.userFilters != value)
                {
                    this.userFilters = value;
                    InvokeRefreshControl(nameof(UserFilters));
                }
            }
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The font used to display text in the component.")]
        [StiOrder(180)]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Basic)]
        public System.Drawing.Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                if (this.font != value)
                {
                    this.font = value;
                    InvokeRefreshControl(nameof(Font));
                }
            }
        }
        // Default font is Arial 10 point regular; ShouldSerializeFont treats exactly that
        // combination as unchanged.
        private System.Drawing.Font font = new System.Drawing.Font("Arial", 10);
        // Reports a change when the font is null or differs in name, point size or style; Arial 10
        // Bold, for example, counts as changed.
        private bool ShouldSerializeFont()
        {
            return Font == null || Font.Name != "Arial" || Font.SizeInPoints != 10 || Font.Style != global::System.Drawing.FontStyle.Regular;
        }

        // A button has no parent filter element: the key is always the empty string and
        // SetParentKey ignores its argument.
        string IStiFilterElement.GetParentKey()
        {
            return "";
        }
        void IStiFilterElement.SetParentKey(string key)
        {
        }

        // No default filters are applied for this element.
        void IStiFilterElement.ApplyDefaultFilters()
        {
        }

        // Identity filter is a list built from one NotEquals rule that carries only this element's
        // Key and the condition.
        List<StiDataFilterRule> IStiFilterElement.GetIdentityFilters()
        {
            return new StiDataFilterRule() { Condition = StiDataFilterCondition.NotEquals, ElementKey = this.Key }.ToList();
        }

        // Selection state required by the filter interface, hidden from the property grid.
        [DefaultValue(null)]
        [Browsable(false)]
        public object SelectedValue { get; set; }

        [DefaultValue(null)]
        [Browsable(false)]
        public string SelectedKey { get; set; }

        [DefaultValue(null)]
        [Browsable(false)]
        public string SelectedLabel { get; set; }

        [DefaultValue(null)]
        [Browsable(false)]
        public int SelectedIndex { get; set; }

        // How this button's filter combines with others; JSON saving treats And as its default.
        [DefaultValue(null)]
        [Browsable(false)]
        public StiFilterInclusionMode InclusionMode { get; set; }
        #endregion

        #region IStiCornerRadius
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiCategory("Appearance")]
        [StiOrder(150)]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    InvokeRefreshControl(nameof(CornerRadius));
                }
            }
        }
        // Starts as a new corner radius; ShouldSerializeCornerRadius reports a change only when it
        // is null or non-default.
        private StiCornerRadius cornerRadius = new StiCornerRadius();

        private bool ShouldSerializeCornerRadius()
        {
            return CornerRadius == null || !CornerRadius.IsDefault;
        }
        #endregion

        #region StiElement.override
        // Merges the base fonts with this element's font and every font used by its visual states,
        // then drops duplicates by StiFont equality, so a font shared by several states appears
        // once.
        public override List<StiFont> GetFonts()
        {
            var fonts = base.GetFonts();
            fonts.Add(new StiFont(this.Font));
            fonts.AddRange(VisualStates.GetFonts());
            return fonts.Distinct().ToList();
        }
        #endregion

        #region IStiTextHorAlignment
        [DefaultValue(StiTextHorAlignment.Center)]
        [StiSerializable]
        [StiCategory("Button")]
        [StiOrder(160)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Basic)]
        [Description("The horizontal alignment of the text that will be displayed on the component.")]
        public StiTextHorAlignment HorAlignment
        {
            get
            {
                return this.horAlignment;
            }
            set
            {
                if (this.horAlignment != value)
                {
                    this.horAlignment = value;
                    InvokeRefreshControl(nameof(HorAlignment));
                }
            }
        }
        // Center is the default for both this field and the JSON helper.
        private StiTextHorAlignment horAlignment = StiTextHorAlignment.Center;
        #endregion

        #region IStiVertAlignment
        [DefaultValue(StiVertAlignment.Center)]
        [StiSerializable]
        [StiCategory("Button")]
        [StiOrder(170)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Basic)]
        [Description("The vertical alignment of the text that will be displayed on the component.")]
        public StiVertAlignment VertAlignment
        {
            get
            {
                return this.vertAlignment;
            }
            set
            {
                if (this.vertAlignment != value)
                {
                    this.vertAlignment = value;
                    InvokeRefreshControl(nameof(VertAlignment));
                }
            }
        }
        private StiVertAlignment vertAlignment = StiVertAlignment.Center;
        #endregion

        #region IStiWordWrap
        [DefaultValue(true)]
        [StiSerializable]
        [StiCategory("Button")]
        [StiOrder(200)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Standard)]
        [Description("Indicates that the multiline text wraps words or not.")]
        public bool WordWrap
        {
            get
            {
                return this.wordWrap;
            }
            set
            {
                if (this.wordWrap != value)
                {
                    this.wordWrap = value;
                    InvokeRefreshControl(nameof(WordWrap));
                }
            }
        }
        private bool wordWrap = true;
        #endregion

        #region IStiBrush
        [StiSerializable]
        [Description("The brush, which is used to draw background.")]
        [StiVisualStatePermission(StiVisualStatePermissionKind.Setting)]
        [TypeConverter(typeof(StiExpressionBrushConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionBrushEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiExpressionAllowed]
        [StiCategory("Appearance")]
        [StiOrder(130)]
        [StiDefaultStringValue("StyleBrush")]
        [StiPropertyLevel(StiLevel.Basic)]
        public virtual StiBrush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                if (this.brush != value)
                {
                    this.brush = value;
                    InvokeRefreshControl(nameof(Brush));
                }
            }
        }
        // A style brush means the color is taken from the element style; ShouldSerializeBrush
        // treats any other brush type as a change.
        private StiBrush brush = new StiStyleBrush();

        private bool ShouldSerializeBrush()
        {
            return !(this.Brush is StiStyleBrush);
        }
        #endregion

        #region IStiTextBrush
        [StiSerializable]
        [Description("The brush of the component, which is used to display text.")]
        [StiVisualStatePermission(StiVisualStatePermissionKind.Setting)]
        [TypeConverter(typeof(StiExpressionBrushConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionBrushEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiExpressionAllowed]
        [StiCategory("Appearance")]
        [StiOrder(300)]
        [StiDefaultStringValue("StyleBrush")]
        [StiPropertyLevel(StiLevel.Basic)]
        public virtual StiBrush TextBrush
        {
            get
            {
                return this.textBrush;
            }
            set
            {
                if (this.textBrush != value)
                {
                    this.textBrush = value;
                    InvokeRefreshControl(nameof(TextBrush));
                }
            }
        }
        private StiBrush textBrush = new StiStyleBrush();

        private bool ShouldSerializeTextBrush()
        {
            return !(this.TextBrush is StiStyleBrush);
        }
        #endregion

        #region IStiBackColor
        // Color view of Brush, not stored on its own. Reading converts the brush to one color;
        // setting replaces Brush with a solid brush, so a style or gradient brush is lost.
        [StiNonSerialized]
        [Browsable(false)]
        public override global::System.Drawing.Color BackColor
        {
            get
            {
                return StiBrush.ToColor(Brush);
            }
            set
            {
                Brush = new StiSolidBrush(value);
            }
        }
        #endregion

        #region IStiForeColor
        // Color view of TextBrush with the same rule: setting it replaces the text brush with a
        // solid brush.
        [StiNonSerialized]
        [Browsable(false)]
        public global::System.Drawing.Color ForeColor
        {
            get
            {
                return StiBrush.ToColor(TextBrush);
            }
            set
            {
                TextBrush = new StiSolidBrush(value);
            }
        }
        #endregion

        #region IStiCopyStyleExt
        // Applies a previously captured snapshot: loads the JSON held by the static hub into this
        // element, then lets the visual states apply their own part. The snapshot is the full JSON
        // from InvokeGetCopyStyle, so it also carries Text, Checked, Group and event scripts; with
        // no snapshot only the visual-state step runs.
        public virtual void InvokeSetCopyStyle()
        {
            if (StiCopyStyleExtHub.VisualStateDefault is not null)
                LoadFromJsonObject(StiCopyStyleExtHub.VisualStateDefault);

            VisualStates.InvokeSetCopyStyle();
        }

        // Captures this element's full JSON into the static hub, replacing any earlier snapshot,
        // then lets the visual states capture theirs; this must run before InvokeSetCopyStyle on
        // the target element.
        public virtual void InvokeGetCopyStyle()
        {
            StiCopyStyleExtHub.VisualStateDefault = SaveToJsonObject(StiJsonSaveMode.Report);
            VisualStates.InvokeGetCopyStyle();
        }

        #endregion IStiCopyStyleExt

        // Fixed slot of this element among toolbox items.
        public override int ToolboxPosition
        {
            get
            {
                return 315;
            }
        }

        // Display name looked up through localization under the Components category and the
        // StiButton key.
        public override string LocalizedName
        {
            get
            {
                return StiLocalization.Get("Components", "StiButton");
            }
        }

        // Default size of 140 by 40; its height is also the base of the fixed height.
        [Browsable(false)]
        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 140, 40);

        public override string HelpUrl => StiHelpProvider.Dashboard.DataFilteringButton;

        // Returns the default height of 40 aligned to the current page's grid size through
        // AlignToMaxGrid, or null when there is no report or current page; callers then leave
        // Height unchanged or use SizeD.Empty.
        private double? GetFixedHeight()
        {
            var page = Report?.GetCurrentPage();
            if (page == null) return null;

            return StiAlignValue.AlignToMaxGrid(DefaultClientRectangle.Height, page.GridSize, true);
        }

        // Adds Click and CheckedChanged after the base events; the CheckedChanged getter never
        // returns null, so that check always passes.
        public override StiEventsCollection GetEvents()
        {
            var events = base.GetEvents();

            if (ClickEvent != null) events.Add(ClickEvent);
            if (CheckedChangedEvent != null) events.Add(CheckedChangedEvent);

            return events;
        }

        [Description("Manages the different visual states of the component.")]
        [StiCategory("Appearance")]
        [StiOrder(350)]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(StiButtonVisualStatesConverter))]
        public StiButtonVisualStates VisualStates
        {
            get
            {
                return this.visualStates;
            }
            set
            {
                // A newly assigned state set gets this element as its parent so the states can
                // reach their owner; a null assignment is stored without that step. Clone,
                // GetFonts and the copy-style methods use VisualStates without null checks.
                if (value != this.visualStates)
                {
                    this.visualStates = value;

                    if (value != null)
                        value.Parent = this;

                    InvokeRefreshControl(nameof(VisualStates));
                }
            }
        }
        private StiButtonVisualStates visualStates;

        // VisualStates counts as changed when null or no longer default.
        private bool ShouldSerializeVisualStates()
        {
            return VisualStates == null || !VisualStates.IsDefault;
        }

        // Evaluates Checked as a bool expression for this element, with the stored Checked value
        // passed as the fallback.
        [Browsable(false)]
        public bool IsChecked => StiAppParser.ParseBoolExpressionOrDefault(this, nameof(Checked), Checked);

        // In fixed-height mode both MinSize and MaxSize return the same size with zero width and
        // the fixed height, which pins the height; without a page both are SizeD.Empty. In other
        // modes the base values are used.
        [Browsable(false)]
        public override SizeD MinSize
        {
            get
            {
                if (!IsFixedHeight)
                    return base.MinSize;

                var height = GetFixedHeight();

                return height == null
                    ? SizeD.Empty
                    : new SizeD(0, height.GetValueOrDefault());
            }
            // Assignments are ignored while height is fixed, so the computed size cannot be
            // overwritten; the earlier base value shows again once the mode changes.
            set
            {
                if (!IsFixedHeight)
                    base.MinSize = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override SizeD MaxSize
        {
            // Same rule as MinSize, so the fixed height serves as both lower and upper bound.
            get
            {
                if (!IsFixedHeight)
                    return base.MaxSize;

                var height = GetFixedHeight();

                return height == null
                    ? SizeD.Empty
                    : new SizeD(0, height.GetValueOrDefault());
            }
            set
            {
                if (!IsFixedHeight)
                    base.MaxSize = value;
            }
        }

        [Description("A text of the component.")]
        [StiCategory("Button")]
        [StiOrder(100)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiSerializable]
        public virtual string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    InvokeRefreshControl(nameof(Text));
                }
            }
        }
        // Default caption, matching the default used in SaveToJsonObject.
        private string text = "Button";

        [StiSerializable]
        [StiCategory("Button")]
        [DefaultValue("")]
        [StiOrder(120)]
        [StiPropertyLevel(StiLevel.Standard)]
        [Description("A value that is used to join radio buttons into one group.")]
        public string Group { get; set; } = "";

        [DefaultValue(StiIconAlignment.Center)]
        [StiSerializable]
        [StiCategory("Button")]
        [Description("The alignment of the icon that will be displayed on the component.")]
        [StiOrder(140)]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiIconAlignment IconAlignment
        {
            get
            {
                return iconAlignment;
            }
            set
            {
                if (this.iconAlignment != value)
                {
                    this.iconAlignment = value;
                    InvokeRefreshControl(nameof(IconAlignment));
                }
            }
        }
        private StiIconAlignment iconAlignment = StiIconAlignment.Center;

        [StiCategory("Button")]
        [StiOrder(150)]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("The set of icons used in the component.")]
        public StiButtonElementIconSet IconSet
        {
            get
            {
                return iconSet;
            }
            set
            {
                if (this.iconSet != value)
                {
                    this.iconSet = value;
                    InvokeRefreshControl(nameof(IconSet));
                }
            }
        }
        // Created by the constructor; LoadFromJsonObject fills it in place and Clone copies it.
        private StiButtonElementIconSet iconSet;

        private bool ShouldSerializeIconSet()
        {
            return IconSet == null || !IconSet.IsDefault;
        }

        [StiSerializable]
        [Description("The icon brush of the component.")]
        [StiVisualStatePermission(StiVisualStatePermissionKind.Setting)]
        [TypeConverter(typeof(StiExpressionBrushConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionBrushEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiExpressionAllowed]
        [StiCategory("Appearance")]
        [StiOrder(255)]
        [StiDefaultStringValue("StyleBrush")]
        [StiPropertyLevel(StiLevel.Standard)]
        public virtual StiBrush IconBrush
        {
            get
            {
                return this.iconBrush;
            }
            set
            {
                if (this.iconBrush != value)
                {
                    this.iconBrush = value;
                    InvokeRefreshControl(nameof(IconBrush));
                }
            }
        }
        private StiBrush iconBrush = new StiStyleBrush();

        private bool ShouldSerializeIconBrush()
        {
            return !(this.IconBrush is StiStyleBrush);
        }

        #region Events
        // Overridden only to attach category and description; storage stays in the base property.
        [StiCategory("Action", 2)]
        [Description("Gets or sets a script of the event Click.")]
        public override StiClickEvent ClickEvent
        {
            get
            {
                return base.ClickEvent;
            }
            set
            {
                base.ClickEvent = value;
            }
        }

        // Static key identifying CheckedChanged handlers in the Events handler list.
        private static readonly object EventCheckedChanged = new object();
        public event EventHandler CheckedChanged
        {
            add
            {
                Events.AddHandler(EventCheckedChanged, value);
            }
            remove
            {
                Events.RemoveHandler(EventCheckedChanged, value);
            }
        }

        #region Event Handlers
        // Raises CheckedChanged in this order: attached handlers, then the event script, then the
        // Blockly program of the event. Each of the last two reads builds a new wrapper through
        // the CheckedChangedEvent getter.
        public void InvokeCheckedChanged(object sender, EventArgs e)
        {
            InvokeEventHandler(EventCheckedChanged, sender, e);
            InvokeScript(CheckedChangedEvent, sender, e);
            InvokeBlockly(CheckedChangedEvent, sender, e);
        }
        #endregion

        // No backing field: the getter builds a new wrapper tied to this element on each read, so
        // two reads are different objects. The setter only copies the given object's script onto
        // this element through Set, and a null assignment is ignored.
        [StiSerializable]
        [Browsable(false)]
        [StiCategory("Action", 1)]
        [Description("Gets or sets a script of the event CheckedChanged.")]
        public virtual StiCheckedChangedEvent CheckedChangedEvent
        {
            get
            {
                return new StiCheckedChangedEvent(this);
            }
            set
            {
                value?.Set(this, value.Script);
            }
        }
        #endregion

        #region ctor
        // Delegates with an empty rectangle when no position is known yet.
        public StiButtonElement()
            : this(RectangleD.Empty)
        {
        }

        public StiButtonElement(RectangleD rect)
            : base(rect)
        {
            // IconSet and VisualStates must exist before loading or cloning, which fill or clone
            // them without null checks; the VisualStates setter also makes this element their
            // parent.
            this.IconSet = new StiButtonElementIconSet();
            this.VisualStates = new StiButtonVisualStates();
            // Buttons start with a border of size 2 on every side.
            this.Border.Side = StiBorderSides.All;
            this.Border.Size = 2d;
        }
        #endregion ctor
    }
}
