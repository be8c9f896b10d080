/*
 * Defines a dashboard number-box filter element. It holds one value meter, two lists of filter
 * rules, number-filter options (condition, selection mode, min/max mode, initial, min and max
 * values) and display settings such as font, colors, alignment, decimals, shadow, corner radius
 * and style. SaveToJsonObject and LoadFromJsonObject round-trip these settings, and Clone
 * deep-copies the reference-typed members so a copy shares no mutable state with its source. Its
 * IStiFilterElement members either reset a bound range variable or load default user filters.
 * Height is fixed: MinSize and MaxSize return the same grid-aligned default height. Most property
 * setters call InvokeRefreshControl only when the stored value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Events;
using Stimulsoft.Dashboard;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Components.TextFormats;
using System.Drawing;
using StiNet = System.Drawing;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;

namespace Stimulsoft.Dashboard.Components.NumberBox
{
    // Painters, designers, visualizers and the export tool are named by assembly-qualified type
    // strings rather than type references, so this assembly needs no compile-time reference to
    // them; the version and key in each string must match the deployed assemblies.
    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiNumberBox.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiNumberBoxElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiNumberBoxElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiNumberBoxElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiNumberBoxElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiNumberBoxElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiNumberBoxElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiNumberBoxElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiContextTool(typeof(IStiComponentDesigner))]
    public class StiNumberBoxElement : StiElement,
        IStiNumberBoxElement,
        IStiFilterElement,
        IStiUserFilters,
        IStiConvertibleElement,
        IStiFont,
        IStiForeColor,
        IStiBackColor,
        IStiTextFormat,
        IStiDataFilters,
        IStiSimpleShadow,
        IStiCornerRadius,
        IStiFixedHeightElement,
        IStiGroupElement,
        IStiHorAlignment
    {
        #region JsonSerializable
        // Writes the base element's JSON first and then adds this element's members; for most
        // calls the last argument is the same default used by the field initializer and
        // DefaultValue attribute.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // Calling the base first keeps the common element properties in the same object, so
            // LoadFromJsonObject can hand the whole object to the base loader.
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyJObject("DataFilters", StiJsonReportObjectHelper.Serialize.JObjectCollection(DataFilters, mode));
            jObject.AddPropertyColor("ForeColor", ForeColor, Color.Transparent);
            jObject.AddPropertyFontArial8("Font", Font);
            jObject.AddPropertyEnum("Condition", Condition, StiNumberCondition.Greater);
            jObject.AddPropertyEnum("SelectionMode", SelectionMode, StiNumberSelectionMode.Single);
            jObject.AddPropertyEnum("MinMaxMode", MinMaxMode, StiNumberMinMaxMode.Auto);
            jObject.AddPropertyEnum("ViewMode", ViewMode, StiNumberViewMode.Normal);
            jObject.AddPropertyStringNullOrEmpty("InitialValue", InitialValue);
            jObject.AddPropertyStringNullOrEmpty("InitialToValue", InitialToValue);
            jObject.AddPropertyStringNullOrEmpty("Min", Min);
            jObject.AddPropertyStringNullOrEmpty("Max", Max);
            jObject.AddPropertyInt("DecimalDigits", DecimalDigits, 0);
            jObject.AddPropertyEnum("HorAlignment", HorAlignment, StiHorAlignment.Right);
            // The meter is nested as its own JSON object and is written only when present; with no
            // meter the key is absent and loading leaves ValueMeter unchanged.
            if (ValueMeter != null) jObject.AddPropertyJObject("ValueMeter", ValueMeter.SaveToJsonObject(mode));
            // Style is written before CustomStyleName, which matters on load because the two
            // setters overwrite each other.
            jObject.AddPropertyEnum("Style", Style, StiElementStyleIdent.Auto);
            jObject.AddPropertyStringNullOrEmpty("Group", Group);
            jObject.AddPropertyEnum("InclusionMode", InclusionMode, StiFilterInclusionMode.Normal);
            jObject.AddPropertyStringNullOrEmpty("CustomStyleName", CustomStyleName);
            jObject.AddPropertyCornerRadius("CornerRadius", CornerRadius);
            jObject.AddPropertyShadow("Shadow", Shadow);

            return jObject;
        }

        // Lets the base read its properties, then walks every JSON property and assigns the ones
        // it recognizes through the public setters; unknown names fall through the switch and are
        // ignored.
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            #region Read Properties
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "DataFilters":
                        // Rules are appended with AddRange, not replaced, so loading into an
                        // element that already has data filters keeps the old rules and adds the
                        // new ones.
                        DataFilters.AddRange(((JObject)property.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "ForeColor":
                        ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "Font":
                        // The current Font is passed in, so the helper has a base to work from
                        // when the JSON does not fully describe a font.
                        Font = StiJsonReportObjectHelper.DeserializeFont(property, Font);
                        break;

                    case "Condition":
                        Condition = StiJsonReportObjectHelper.DeserializeEnum<StiNumberCondition>(property);
                        break;

                    case "SelectionMode":
                        SelectionMode = StiJsonReportObjectHelper.DeserializeEnum<StiNumberSelectionMode>(property);
                        break;

                    case "MinMaxMode":
                        MinMaxMode = StiJsonReportObjectHelper.DeserializeEnum<StiNumberMinMaxMode>(property);
                        break;

                    case "ViewMode":
                        ViewMode = StiJsonReportObjectHelper.DeserializeEnum<StiNumberViewMode>(property);
                        break;

                    case "InitialValue":
                        InitialValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "InitialToValue":
                        InitialToValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Min":
                        Min = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Max":
                        Max = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "DecimalDigits":
                        // Goes through the DecimalDigits setter, so a negative number in the JSON
                        // is ignored and the previous value stays.
                        DecimalDigits = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case "HorAlignment":
                        HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiHorAlignment>(property);
                        break;

                    case "ValueMeter":
                        // The loaded meter is cast with as; a meter of any other type yields null
                        // here rather than an exception.
                        ValueMeter = Stimulsoft.Dashboard.Components.Helpers.StiMeterLoader.LoadFromJson((JObject)property.Value) as StiValueNumberBoxMeter;
                        break;

                    case "Style":
                        // If CustomStyleName was read earlier and this Style is not Custom, the
                        // Style setter clears that name, so the element relies on Style preceding
                        // CustomStyleName as SaveToJsonObject writes them.
                        Style = StiJsonReportObjectHelper.DeserializeEnum<StiElementStyleIdent>(property);
                        break;

                    case "Group":
                        Group = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "InclusionMode":
                        InclusionMode = StiJsonReportObjectHelper.DeserializeEnum<StiFilterInclusionMode>(property);
                        break;

                    case "CustomStyleName":
                        CustomStyleName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Shadow":
                        Shadow = StiJsonReportObjectHelper.DeserializeSimpleShadow(property);
                        break;

                    case "CornerRadius":
                        CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(property);
                        break;
                }
            }
            #endregion
        }
        #endregion

        #region ICloneable
        // Starts from the base clone and then replaces each shared reference member with its own
        // copy, so changing the clone's filters, meter, shadow or radius cannot affect this
        // element.
        public override object Clone(bool cloneProperties)
        {
            var clone = (StiNumberBoxElement)base.Clone(cloneProperties);
            clone.ValueMeter = ValueMeter?.Clone() as StiValueNumberBoxMeter;
            // Select with ToList builds new lists of cloned rules; assigning them through the
            // setters also raises a refresh on the clone.
            clone.UserFilters = UserFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            clone.DataFilters = DataFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            // The null-conditional keeps a null shadow or radius null in the clone instead of
            // throwing.
            clone.Shadow = (StiSimpleShadow)Shadow?.Clone();
            clone.CornerRadius = CornerRadius?.Clone() as StiCornerRadius;
            return clone;
        }
        #endregion

        #region IStiFixedHeightElement
        // Always true; MinSize and MaxSize below enforce this by returning the same height.
        [Browsable(false)]
        public bool IsFixedHeight => true;
        #endregion

        #region IStiFilterElement
        // The number box has no parent filter element, so the parent key is always null.
        string IStiFilterElement.GetParentKey()
        {
            return null;
        }

        // Intentionally empty to match GetParentKey: any key passed in is discarded.
        void IStiFilterElement.SetParentKey(string key)
        {
        }

        // Resets the element to its default filtering state, with two paths depending on whether a
        // dictionary variable is bound as the value.
        void IStiFilterElement.ApplyDefaultFilters()
        {
            // The helper's result is cast with as, so anything that is not a StiVariable is
            // treated as "no variable" and the filter path below is taken.
            var dictionaryVariable = StiNumberBoxHelper.GetVariableSpecifiedAsValue(this) as StiVariable;
            if (dictionaryVariable == null)
            {
                // A null result means the helper has no defaults, and the current user filters are
                // kept unchanged.
                var filters = StiNumberBoxHelper.FetchDefaultUserFilters(this);
                if (filters != null)
                {
                    UserFilters = filters;
                }
            }
            else if (Stimulsoft.Report.Range.IsRangeType(dictionaryVariable.Type))
            {
                // A range of 0 to 0 is the reset value written to the variable.
                var value = new DecimalRange(0, 0);
                // Writes the range to the variable's runtime value in the report.
                Stimulsoft.Report.Engine.StiVariableHelper.SetVariableValue(Report, dictionaryVariable, value);
                // Only for value-initialized variables is ValueObject overwritten too, so the
                // reset also becomes the stored initial value; variables initialized another way
                // keep their definition.
                if (dictionaryVariable.InitBy == StiVariableInitBy.Value)
                {
                    dictionaryVariable.ValueObject = value;
                }
            }
        }

        // Returns one rule that keeps rows whose value-meter expression is not null, tagged with
        // this element's key; ToList wraps the single rule into a list.
        List<StiDataFilterRule> IStiFilterElement.GetIdentityFilters()
        {
            return new StiDataFilterRule
            {
                Condition = StiDataFilterCondition.IsNotNull,
                ElementKey = Key,
                Path = StiNumberBoxHelper.GetValueMeterExpression(this)
            }.ToList();
        }
        #endregion

        #region IStiNumberBoxElement
        /// <summary>
        /// Gets or sets value of selected box.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public object SelectedValue { get; set; } = null;

        /// <summary>
        /// Gets or sets key value of selected box.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public string SelectedKey { get; set; } = null;

        /// <summary>
        /// Gets or sets label value of selected box.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public string SelectedLabel { get; set; } = null;

        /// <summary>
        /// Gets or sets index value of selected box.
        /// </summary>
        [DefaultValue(null)]
        [Browsable(false)]
        public int SelectedIndex { get; set; }

        // Backing list for the user filter selection; it starts empty rather than null.
        private List<StiDataFilterRule> userFilters = new List<StiDataFilterRule>();
        /// <summary>
        /// Gets or sets filters from element.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public virtual List<StiDataFilterRule> UserFilters
        {
            get
            {
                return userFilters;
            }
            set
            {
                // The comparison is by reference, so only assigning a different list raises a
                // refresh; adding or removing rules in the existing list does not.
                if (userFilters != value)
                {
                    userFilters = value;
                    InvokeRefreshControl("UserFilters");
                }
            }
        }

        // Backing list for the element's own data filter rules, also starting empty;
        // SaveToJsonObject writes this list.
        private List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();
        /// <summary>
        /// Gets or sets data filters from element.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> DataFilters
        {
            get
            {
                return dataFilters;
            }
            set
            {
                // Same reference check as UserFilters: in-place changes to the list do not notify.
                if (dataFilters != value)
                {
                    dataFilters = value;
                    InvokeRefreshControl("DataFilters");
                }
            }
        }

        // Style and CustomStyleName are coupled: a non-Custom style clears the name, and a
        // non-blank name forces the Custom style.
        private StiElementStyleIdent style = StiElementStyleIdent.Auto;
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Auto)]
        [StiCategory("Appearance")]
        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(Stimulsoft.Dashboard.Components.Design.StiElementStyleConverter))]
        [Description("Specifies the visual style used to draw this component.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiElementStyleIdent Style
        {
            get
            {
                return style;
            }
            set
            {
                if (style != value)
                {
                    style = value;
                    // Goes through the CustomStyleName property, so clearing the name raises its
                    // own refresh in addition to the Style one.
                    if (value != StiElementStyleIdent.Custom)
                        CustomStyleName = string.Empty;

                    InvokeRefreshControl("Style");
                }
            }
        }

        // Name of the custom style, used when Style is Custom.
        private string customStyleName = "";
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName
        {
            get
            {
                return customStyleName;
            }
            set
            {
                if (customStyleName != value)
                {
                    customStyleName = value;
                    // Writes the field directly instead of the Style property, so the Style setter
                    // cannot clear the name just assigned and no Style refresh is raised; for
                    // example, setting "Blue" switches style to Custom, and setting Style to Auto
                    // afterward resets the name to empty.
                    if (!string.IsNullOrWhiteSpace(value))
                        this.style = StiElementStyleIdent.Custom;
                    InvokeRefreshControl("CustomStyleName");
                }
            }
        }

        /// <summary>
        /// Gets or sets filters condition of the element.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiNumberCondition.Greater)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Browsable(false)]
        public StiNumberCondition Condition { get; set; } = StiNumberCondition.Greater;

        /// <summary>
        /// Gets or sets selection mode of the element.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiNumberSelectionMode.Single)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Browsable(false)]
        public StiNumberSelectionMode SelectionMode { get; set; } = StiNumberSelectionMode.Single;

        /// <summary>
        /// Gets or sets min/max mode of the element.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiNumberMinMaxMode.Auto)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Browsable(false)]
        public StiNumberMinMaxMode MinMaxMode { get; set; } = StiNumberMinMaxMode.Auto;

        /// <summary>
        /// Gets or sets view mode of the element.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiNumberViewMode.Normal)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Browsable(false)]
        public StiNumberViewMode ViewMode { get; set; } = StiNumberViewMode.Normal;
        #endregion

        #region IStiFont
        // Default font Arial 8 matches the check in ShouldSerializeFont and AddPropertyFontArial8
        // in SaveToJsonObject.
        private StiNet.Font font = new StiNet.Font("Arial", 8);
        /// <summary>
        /// Gets or sets the font of the component.
        /// </summary>
        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(180)]
        [Description("The font used to display text in the component.")]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiNet.Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // Reference comparison: assigning a distinct Font instance with identical settings
                // still counts as a change and refreshes.
                if (!object.ReferenceEquals(font, value))
                {
                    font = value;
                    InvokeRefreshControl("Font");
                }
            }
        }

        // Reports whether Font differs from Arial 8 Regular, following the ShouldSerialize naming
        // pattern that component-model serializers use; for example, Arial 8 Bold returns true,
        // and a null font also returns true.
        private bool ShouldSerializeFont()
        {
            return Font == null || (Font.Name != "Arial" || Font.SizeInPoints != 8 || Font.Style != FontStyle.Regular);
        }
        #endregion

        #region IStiForeColor

        // Transparent is the default and is what ShouldSerializeForeColor and SaveToJsonObject
        // treat as "not set".
        private Color foreColor = Color.Transparent;
        /// <summary>
        /// Gets or sets the foreground color of the component.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiExpressionStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("The foreground color of this component, which is used to display text.")]
        [StiOrder(210)]
        [StiExpressionAllowed]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                if (foreColor != value)
                {
                    foreColor = value;
                    InvokeRefreshControl("ForeColor");
                }
            }
        }

        // True for any color other than Transparent.
        private bool ShouldSerializeForeColor()
        {
            return ForeColor != Color.Transparent;
        }
        #endregion

        #region IStiValueMeter, IStiMaxValueMeter
        // Returns an empty list when there is no value meter, unlike GetMeters below.
        public override List<IStiMeter> FetchAllMeters()
        {
            var result = new List<IStiMeter>();
            if (ValueMeter != null) result.Add(ValueMeter);
            return result;
        }
        #endregion

        #region IStiMeterContainer
        // Always returns a one-item list, and that item is null when no value meter is set, so
        // callers must handle a null entry.
        public override List<IStiMeter> GetMeters()
        {
            return new List<IStiMeter>
            {
                ValueMeter
            };
        }
        #endregion

        #region IStiUsedData
        // Collects the data names used by the value meter; it is passed through even when
        // ValueMeter is null.
        public override List<string> RetrieveUsedDataNames()
        {
            return StiUsedDataHelper.GetMany(ValueMeter);
        }
        #endregion

        #region IStiDefined
        // The element counts as defined only once a value meter exists.
        [Browsable(false)]
        public override bool IsDefined => ValueMeter != null;
        #endregion

        #region IStiConvertibleElement
        // A null cell removes the meter; otherwise the helper builds a number-box value meter from
        // the cell.
        public void AddValueMeter(IStiAppDataCell cell)
        {
            ValueMeter = cell != null ? StiMeterHelper.NumberBox.GetValue(cell) : null;
        }

        // A null meter removes the value meter; otherwise it is cast to StiMeter and converted by
        // the helper.
        public void AddValueMeter(IStiMeter meter)
        {
            ValueMeter = meter != null ? StiMeterHelper.NumberBox.GetValue(meter as StiMeter) : null;
        }

        public IStiMeter GetValueMeter()
        {
            return ValueMeter;
        }

        public void RemoveValueMeter()
        {
            ValueMeter = null;
        }

        // Replaces any existing meter with a fresh one that has default settings.
        public void CreateNewValueMeter()
        {
            ValueMeter = new StiValueNumberBoxMeter();
        }

        // Takes the data binding from another element so the number box can be created by
        // converting it.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();
            // Prefers the first value meter and falls back to the first measure meter; because of
            // the as cast, a value meter that is not a StiMeter also falls through to the measure
            // search, and a null meter list gives null.
            var meter = meters?.FirstOrDefault(m => m is IStiValueMeter) as StiMeter ?? meters?.FirstOrDefault(m => m is IStiMeasureMeter) as StiMeter;
            // When no suitable meter is found, the current ValueMeter is left unchanged.
            if (meter != null)
            {
                // Reuses the existing meter if there is one, so only the copied settings change
                // and the object identity stays the same.
                ValueMeter = ValueMeter ?? new StiValueNumberBoxMeter();
                // Settings are copied by a JSON round-trip in Report mode rather than by
                // assignment, which converts the source meter into this element's meter type.
                ValueMeter.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));
            }
        }
        #endregion

        #region IStiTextFormat
        // Builds a new number format from DecimalDigits on every read; the setter discards any
        // assigned value, so the format can only be changed through DecimalDigits.
        [Browsable(false)]
        public virtual StiFormatService TextFormat
        {
            get
            {
                return new StiNumberFormatService
                {
                    DecimalDigits = DecimalDigits,
                    State = StiTextFormatState.DecimalDigits
                };

            }
            set
            {
            }
        }
        #endregion

        #region IStiFontsComponent
        // Appends this element's font to the base list; Distinct then drops duplicates according
        // to StiFont's equality, so a font the base already reports appears only once.
        public override List<StiFont> GetFonts()
        {
            var fonts = base.GetFonts();
            fonts.Add(new StiFont(Font));
            return fonts.Distinct().ToList();
        }
        #endregion

        #region IStiSimpleShadow
        // Starts as a new default shadow, which ShouldSerializeShadow treats as not worth saving.
        private StiSimpleShadow shadow = new StiSimpleShadow();
        /// <summary>
        /// Gets or sets value of the shaddow.
        /// </summary>
        [Description("Shadow settings of the component.")]
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiCategory("Appearance")]
        [StiOrder(269)]
        public StiSimpleShadow Shadow
        {
            get
            {
                return shadow;
            }
            set
            {
                // Reference comparison: only assigning a different shadow object raises a refresh,
                // not editing the current one.
                if (shadow != value)
                {
                    shadow = value;
                    InvokeRefreshControl("Shadow");
                }
            }
        }

        // True when the shadow is null or differs from its defaults.
        private bool ShouldSerializeShadow()
        {
            return Shadow == null || !Shadow.IsDefault;
        }
        #endregion

        #region IStiCornerRadius

        // Zero radius on every corner is the default.
        private StiCornerRadius cornerRadius = new StiCornerRadius(0);
        /// <summary>
        /// Gets or sets the rounding value of the component angles.
        /// </summary>
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
		[StiSerializable]        
        [StiPropertyLevel(StiLevel.Standard)]
        [StiCategory("Appearance")]
        [StiOrder(150)]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return cornerRadius;
            }
            set
            {
                // Reference comparison: editing the current radius object in place does not raise
                // a refresh.
                if (cornerRadius != value)
                {
                    cornerRadius = value;
                    InvokeRefreshControl("CornerRadius");
                }
            }
        }

        // True when the radius is null or not at its default.
        private bool ShouldSerializeCornerRadius()
        {
            return CornerRadius == null || !CornerRadius.IsDefault;
        }
        #endregion

        #region IStiGroupElement
        /// <summary>
        /// Gets or sets group key of the element.
        /// </summary>
        [StiSerializable]
        [StiCategory("NumberBox")]
        [DefaultValue("")]
        [StiOrder(103)]
        [StiPropertyLevel(StiLevel.Standard)]
        public string Group { get; set; } = "";

        /// <summary>
        /// Gets or sets the element's interaction mode in the element group-filtering.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterInclusionMode.Normal)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Behavior")]
        [Description("Specifies the mode in which this element applies to the filter.")]
        [StiOrder(198)]
        public StiFilterInclusionMode InclusionMode { get; set; } = StiFilterInclusionMode.Normal;
        #endregion

        #region IStiPadding overrides
        // Overridden so that Small view draws without padding.
        [StiSerializable]
        [StiCategory("Behavior")]
        [StiOrder(300)]
        [Description("Specifies the interior spacing of the component.")]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(typeof(StiPadding), "0,0,0,0")]
        public override StiPadding Padding
        {
            get
            {
                // In Small view the getter returns zero padding whatever is stored.
                if (ViewMode == StiNumberViewMode.Small)
                {
                    return new StiPadding(0, 0, 0, 0);
                }
                else
                {
                    return base.Padding;
                }
            }
            set
            {
                // The setter always stores into the base, so padding set while in Small view is
                // kept; for example, padding 5,5,5,5 set in Small view reads as 0,0,0,0 until
                // ViewMode returns to Normal, and then reads as 5,5,5,5.
                base.Padding = value;
            }
        }
        #endregion

        #region IStiToolboxItem
        public override int ToolboxPosition => 319;
        #endregion

        #region IStiLocalizedName
        // Display name comes from the localization table, so it follows the current UI language.
        public override string LocalizedName
        {
            get
            {
                return StiLocalization.Get("Components", "StiNumberBox");
            }
        }
        #endregion

        #region IStiDefaultClientRectangle
        // A new element is 200 by 40; the 40 is also the base height for MinSize and MaxSize.
        [Browsable(false)]
        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 200, 40);
        #endregion

        #region IStiMinSize & IStiMaxSize
        // Minimum and maximum size are identical, which locks the element's height; assigned
        // values are ignored.
        [StiNonSerialized]
        [Browsable(false)]
        public override SizeD MinSize
        {
            get
            {
                // Without a report or a current page there is nothing to align to, and SizeD.Empty
                // is returned.
                var page = Report?.GetCurrentPage();
                if (page == null) return SizeD.Empty;

                // The default height of 40 is aligned to the page grid, so the locked height
                // follows the page's grid size.
                var height = StiAlignValue.AlignToMaxGrid(DefaultClientRectangle.Height, page.GridSize, true);
                return new SizeD(0, height);
            }
            set
            {
            }
        }

        // Returns exactly the same size as MinSize; the two getters must stay in step or the fixed
        // height would break.
        [StiNonSerialized]
        [Browsable(false)]
        public override SizeD MaxSize
        {
            get
            {
                var page = Report?.GetCurrentPage();
                if (page == null) return SizeD.Empty;

                var height = StiAlignValue.AlignToMaxGrid(DefaultClientRectangle.Height, page.GridSize, true);
                return new SizeD(0, height);
            }
            set
            {
            }
        }
        #endregion

        #region IStiHelp
        // Points to the help topic on data filtering with the number box.
        public override string HelpUrl => Stimulsoft.Report.Help.StiHelpProvider.Dashboard.DataFilteringNumberBox;
        #endregion

        #region Events
        // Overridden only to add attributes: StiEventHide hides the click event and
        // StiNonSerialized keeps it out of saved output, while get and set still use the base
        // storage.
        [StiEventHide]
        [StiNonSerialized]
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
        #endregion

        #region Properties
        // Number of decimal places used by TextFormat; 0 is the default and is not written to
        // JSON.
        private int decimalDigits = 0;
        /// <summary>
        /// Gets or sets the count of decimals for numeric value.
        /// </summary>
        [StiSerializable]
        [Description("The number of decimal places to use in values.")]
        [StiCategory("NumberBox")]
        [DefaultValue(0)]
        [StiOrder(104)]
        [StiPropertyLevel(StiLevel.Standard)]
        public int DecimalDigits
        {
            get
            {
                return decimalDigits;
            }
            set
            {
                // Negative values are silently ignored: after setting 2 and then -1, the value
                // stays 2. This setter raises no refresh, unlike most others.
                if (value < 0)
                    return;

                decimalDigits = value;
            }
        }

        // Starting value as text; empty by default.
        private string initialValue = "";
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string InitialValue
        {
            get
            {
                return initialValue;
            }
            set
            {
                if (initialValue != value)
                {
                    initialValue = value;
                    InvokeRefreshControl("InitialValue");
                }
            }
        }

        // Upper starting value as text, the partner of InitialValue.
        private string initialToValue = "";
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string InitialToValue
        {
            get
            {
                return initialToValue;
            }
            set
            {
                if (initialToValue != value)
                {
                    initialToValue = value;
                    InvokeRefreshControl("InitialToValue");
                }
            }
        }

        // Lower bound as text; empty by default, like Max.
        private string min = "";
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string Min
        {
            get
            {
                return min;
            }
            set
            {
                if (min != value)
                {
                    min = value;
                    InvokeRefreshControl("Min");
                }
            }
        }

        // Upper bound as text, the counterpart of Min.
        private string max = "";
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string Max
        {
            get
            {
                return max;
            }
            set
            {
                if (max != value)
                {
                    max = value;
                    InvokeRefreshControl("Max");
                }
            }
        }

        /// <summary>
        /// Gets an interface for receiving the values.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiValueNumberBoxMeter ValueMeter { get; set; }

        /// <summary>
        /// Gets or sets horizontal alignment of the text in the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiHorAlignment.Right)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The text alignment.")]
        [StiCategory("Appearance")]
        [StiOrder(250)]
        public virtual StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Right;
        #endregion

        #region Methods
        // Chains to the rectangle constructor with an empty rectangle.
        public StiNumberBoxElement() : this(RectangleD.Empty)
        {

        }

        // Passes the rectangle to the base element; the field initializers above supply all other
        // defaults.
        public StiNumberBoxElement(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
