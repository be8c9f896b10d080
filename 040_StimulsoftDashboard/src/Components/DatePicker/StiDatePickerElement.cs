/*
 * Implements a dashboard date-picker element that keeps a date value meter, user and data filter
 * rules, and appearance settings, and turns its state into filter rules or writes into a bound
 * variable. SaveToJsonObject and LoadFromJsonObject mirror each other key for key. Loading holds
 * FixedHeight off until every key has been read, then applies it. ApplyDefaultFilters either
 * installs default user filters or pushes an initial date range into a range-typed variable.
 * GetMeters and RetrieveUsedDataNames expose the value meter only in some selection and view
 * modes. FixedHeight, MinSize and MaxSize lock the height to the 40-unit default height aligned to
 * the page grid.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using System.Drawing.Design;
using Stimulsoft.Base.Design;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Base.Services;
using Stimulsoft.Data;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Drawing.Design;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.DatePicker
{
    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiDatePicker.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiDatePickerElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiDatePickerElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiDatePickerElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiDatePickerElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiDatePickerElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiDatePickerElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiDatePickerElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiContextTool(typeof(IStiComponentDesigner))]
    public class StiDatePickerElement :
        StiElement,
        IStiDatePickerElement,
        IStiDashboardElementStyle,
        IStiUserFilters,
        IStiFilterElement,
        IStiConvertibleElement,
        IStiFont,
        IStiForeColor,
        IStiBackColor,
        IStiTextFormat,
        IStiDataFilters,
        IStiSimpleShadow,
        IStiCornerRadius,
        IStiFixedHeightElement,
        IStiGroupElement

    {
        #region JsonObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // The base result comes first so the shared component properties and these
            // element-specific keys end up in one object.
            JObject jObject = base.SaveToJsonObject(mode);

            // DataFilters is stored as an object whose property values are the rule objects, and
            // LoadFromJsonObject reads it back by enumerating those values, so both sides must
            // keep this shape.
            jObject.AddPropertyJObject("DataFilters", StiJsonReportObjectHelper.Serialize.JObjectCollection(DataFilters, mode));
            // The third argument of each writer is the property's default, and it matches the
            // field initializer and DefaultValue attribute. Change all three together.
            jObject.AddPropertyColor("ForeColor", ForeColor, Color.Transparent);
            jObject.AddPropertyFontArial8("Font", Font);
            jObject.AddPropertyBool("FixedHeight", FixedHeight, true);
            jObject.AddPropertyEnum("Condition", Condition, StiDateCondition.Contained);
            jObject.AddPropertyEnum("SelectionMode", SelectionMode, StiDateSelectionMode.Property);
            jObject.AddPropertyEnum("InitialRangeSelection", InitialRangeSelection, StiInitialDateRangeSelection.CurrentMonth);
            jObject.AddPropertyEnum("InitialRangeSelectionSource", InitialRangeSelectionSource, StiInitialDateRangeSelectionSource.Variable);
            // The meter key is absent when no meter is set, and loading then leaves ValueMeter
            // unchanged.
            if (ValueMeter != null) jObject.AddPropertyJObject("ValueMeter", ValueMeter.SaveToJsonObject(mode));
            jObject.AddPropertyEnum("Style", Style, StiElementStyleIdent.Auto);
            jObject.AddPropertyStringNullOrEmpty("Group", Group);
            jObject.AddPropertyEnum("InclusionMode", InclusionMode, StiFilterInclusionMode.Or);
            jObject.AddPropertyStringNullOrEmpty("CustomStyleName", CustomStyleName);
            jObject.AddPropertyCornerRadius("CornerRadius", CornerRadius);
            jObject.AddPropertyShadow("Shadow", Shadow);
            jObject.AddPropertyEnum("ViewMode", ViewMode, StiDateViewMode.Button);
            // TextFormat is written only when it is set and is not a general format. The initial
            // value is a date format service, so a new element does write this key.
            if (!(TextFormat is StiGeneralFormatService) && TextFormat != null) jObject.AddPropertyJObject("TextFormat", TextFormat.SaveToJsonObject(mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // FixedHeight is forced off for the duration of the load so its setter cannot resize
            // Height while base properties are still being read. needFixedHeight starts true, so
            // JSON without the key still ends with the default of true.
            FixedHeight = false;
            bool needFixedHeight = true;

            // The loop below handles only element-specific keys, and any key it does not name is
            // ignored here.
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "DataFilters":
                        // Loaded rules are appended to the existing list rather than replacing it.
                        // Nothing is refreshed, because the list reference does not change.
                        this.DataFilters.AddRange(((JObject)property.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "ForeColor":
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "Font":
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;

                    case "Condition":
                        this.Condition = StiJsonReportObjectHelper.DeserializeEnum<StiDateCondition>(property);
                        break;

                    case "FixedHeight":
                        // The flag is only recorded here and applied after the loop, so the order
                        // of keys in the JSON does not matter.
                        needFixedHeight = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "SelectionMode":
                        this.SelectionMode = StiJsonReportObjectHelper.DeserializeEnum<StiDateSelectionMode>(property);
                        break;

                    case "InitialRangeSelection":
                        this.InitialRangeSelection = StiJsonReportObjectHelper.DeserializeEnum<StiInitialDateRangeSelection>(property);
                        break;
                    
                    case "InitialRangeSelectionSource":
                        this.InitialRangeSelectionSource = StiJsonReportObjectHelper.DeserializeEnum<StiInitialDateRangeSelectionSource>(property);
                        break;

                    case "ValueMeter":
                        // The as cast turns a loaded meter of any other type into null.
                        this.ValueMeter = StiMeterLoader.LoadFromJson((JObject)property.Value) as StiValueDatePickerMeter;
                        break;

                    case "Style":
                        // Setting a non-Custom style through the property also clears
                        // CustomStyleName, so the two keys interact depending on their order.
                        this.Style = StiJsonReportObjectHelper.DeserializeEnum<StiElementStyleIdent>(property);
                        break;

                    case "Group":
                        this.Group = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "InclusionMode":
                        this.InclusionMode = StiJsonReportObjectHelper.DeserializeEnum<StiFilterInclusionMode>(property);
                        break;

                    case "CustomStyleName":
                        // A non-blank name also forces the style field to Custom, without going
                        // through the Style setter.
                        this.CustomStyleName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "TextFormat":
                        this.TextFormat = StiFormatService.CreateFromJsonObject((JObject)property.Value);
                        break;
                    
                    case "Shadow":
                        Shadow = StiJsonReportObjectHelper.DeserializeSimpleShadow(property);
                        break;

                    case "CornerRadius":
                        this.CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(property);
                        break;

                    case "ViewMode":
                        this.ViewMode = StiJsonReportObjectHelper.DeserializeEnum<StiDateViewMode>(property);
                        break;
                }
            }

            // If the final value is true, the setter sees a change from false and snaps Height to
            // the grid-aligned default height, replacing any height that was loaded.
            FixedHeight = needFixedHeight;
        }
        #endregion

        #region Methods.Clone
        // After the base clone, each mutable reference member gets its own copy, so the clone and
        // the original share no meter, filter list, shadow or corner radius.
        public override object Clone(bool cloneProperties)
        {
            var element = base.Clone(cloneProperties) as StiDatePickerElement;

            element.ValueMeter = this.ValueMeter?.Clone() as StiValueDatePickerMeter;
            // Select/ToList builds new lists of cloned rules. A rule whose clone is not a
            // StiDataFilterRule becomes a null entry.
            element.UserFilters = this.UserFilters.Select(c => ((StiDataRule)c).Clone() as StiDataFilterRule).ToList();
            element.DataFilters = this.DataFilters.Select(c => ((StiDataRule)c).Clone() as StiDataFilterRule).ToList();
            element.Shadow = (StiSimpleShadow)this.Shadow?.Clone();
            element.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;

            return element;
        }
        #endregion

        #region Properties
        // Exposes FixedHeight under the name used by the fixed-height element interface.
        [Browsable(false)]
        public bool IsFixedHeight => this.FixedHeight;
        #endregion

        #region IStiFilterElement
        // The element reports no parent key and silently ignores any key assigned to it.
        string IStiFilterElement.GetParentKey() => null;
        void IStiFilterElement.SetParentKey(string key)
        {
        }

        // There are two paths. When the helper finds no bound variable, default user filters
        // replace UserFilters, but only if the helper returns a list. When a variable is bound,
        // its type is a range, and the source is Selection, the InitialRangeSelection period
        // (CurrentMonth by default) is computed into min and max, wrapped in a DateTimeRange, and
        // set into the variable. In every other case nothing changes.
        void IStiFilterElement.ApplyDefaultFilters()
        {
            var value = StiDatePickerHelper.GetVariableSpecifiedAsValue(this) as StiVariable;
            if (value == null)
            {
                var defaultValue = StiDatePickerHelper.FetchDefaultUserFilters(this);
                if (defaultValue != null) this.UserFilters = defaultValue;
            }
            else if (Stimulsoft.Report.Range.IsRangeType(value.Type) && this.InitialRangeSelectionSource == StiInitialDateRangeSelectionSource.Selection)
            {
                StiDatePickerHelper.CalculateRangeFromInitial(this.InitialRangeSelection, out DateTime min, out DateTime max);
                var dateTimeRange = new DateTimeRange(min, max);

                StiVariableHelper.SetVariableValue(this.Report, value, dateTimeRange);

                // Only variables initialized by value also have their stored ValueObject
                // overwritten. Other init modes keep their definition and receive only the value
                // set above.
                if (value.InitBy == StiVariableInitBy.Value)
                {
                    value.ValueObject = dateTimeRange;
                }
            }

        }
        // Builds a single EqualTo rule that ties this element's key to the value meter's
        // expression, and returns it as a one-item list.
        List<StiDataFilterRule> IStiFilterElement.GetIdentityFilters()
        {
            var selector = new StiDataFilterRule
            {
                ElementKey = this.Key,
                Condition = StiDataFilterCondition.EqualTo,
                Path = StiDatePickerHelper.GetValueMeterExpression(this)
            };

            return selector.ToList();
        }
        #endregion

        // The Selected* members hold selection state. They are not written by SaveToJsonObject and
        // are not copied explicitly by Clone.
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

        // This holds the filter rules currently chosen on the element. The setter refreshes only
        // when a different list instance is assigned. Adding to or removing from the existing list
        // raises no refresh.
        private List<StiDataFilterRule> userFilters = new List<StiDataFilterRule>();

        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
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
                    this.InvokeRefreshControl("UserFilters");
                }
            }
        }

        // This holds the data filter rules that are saved under DataFilters. Like UserFilters, it
        // refreshes only on reference change.
        private List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();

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
                if (this.dataFilters != value)
                {
                    this.dataFilters = value;
                    this.InvokeRefreshControl("DataFilters");
                }
            }
        }

        #region IStiDashboardElementStyle

        // The default value Auto matches the default passed when saving.
        private StiElementStyleIdent style = StiElementStyleIdent.Auto;

        /// <summary>
        /// Gets and sets the style, which is used to draw this component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Auto)]
        [StiCategory("Appearance")]
        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiElementStyleConverter))]
        [Description("Specifies the visual style used to draw this component.")]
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

                    // Moving away from Custom empties the name. Because the name setter forces
                    // Custom only for non-blank names, the style and the name cannot both claim a
                    // custom style unless the style really is Custom.
                    if (value != StiElementStyleIdent.Custom) this.CustomStyleName = string.Empty;
                    this.InvokeRefreshControl("Style");
                }
            }
        }

        private string customStyleName = string.Empty;

        /// <summary>
        /// Gets and sets the custom style name.
        /// </summary>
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
                    // This writes the field rather than the property, so the Style setter does not
                    // run again and clear the name just assigned. A blank name leaves the style as
                    // it was.
                    if(!string.IsNullOrWhiteSpace(value)) this.style = StiElementStyleIdent.Custom;
                    this.InvokeRefreshControl("CustomStyleName");
                }
            }
        }
        #endregion

        #region IStiFont
        // Arial 8 is the default, and ShouldSerializeFont and the JSON writer both compare against
        // it.
        private Font font = new Font("Arial", 8F);

        /// <summary>
        /// Gets and sets the font of component
        /// </summary>
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The font used to display text in the component.")]
        [StiOrder(180)]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        public Font Font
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
                    this.InvokeRefreshControl("Font");
                }
            }
        }
        // Returns true for a null font or when the name, size in points or style differs from
        // Arial 8 Regular. For example, Arial 9 or Arial 8 Bold is serialized, while Arial 8
        // Regular is not.
        private bool ShouldSerializeFont()
        {
            return this.Font == null || 
                (this.Font.Name != "Arial" || 
                this.Font.SizeInPoints != 8F || 
                this.Font.Style != FontStyle.Regular);
        }
        #endregion

        #region IStiForeColor
        // Transparent is the default, and ShouldSerializeForeColor tests against that value.
        private Color foreColor = Color.Transparent;

        /// <summary>
        /// Gets or sets foreground color of component
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(Color), "Transparent")]
        [StiCategory("Appearance")]
        [Description("The foreground color of this component, which is used to display text.")]
        [StiOrder(210)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiExpressionStyleColorConverter))]
        [StiExpressionAllowed]
        public Color ForeColor
        {
            get
            {
                return this.foreColor;
            }
            set
            {
                if (this.foreColor != value)
                {
                    this.foreColor = value;
                    this.InvokeRefreshControl("ForeColor");
                }
            }
        }

        // Serialized only when the color is not Transparent.
        private bool ShouldSerializeForeColor()
        {
            return this.ForeColor != Color.Transparent;
        }
        #endregion

        #region IStiTextFormat
        /// <summary>
        /// Gets or sets text format information.
        /// </summary>
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.TextFormat)]
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Behavior")]
        [StiOrder(480)]
        [StiPropertyLevel(StiLevel.Standard)]
        public virtual StiFormatService TextFormat { get; set; } = new StiDateFormatService();
        #endregion

        #region IStiMeter
        // Returns the value meter whenever one is set, regardless of selection or view mode,
        // unlike GetMeters.
        public override List<IStiMeter> FetchAllMeters()
        {
            var list = new List<IStiMeter>();

            if (this.ValueMeter != null) list.Add(this.ValueMeter);

            return list;
        }

        // When a variable is specified as the value, the meter is always listed. Otherwise it is
        // listed only if set and the mode is DateList, or Property combined with Calendar view,
        // since && binds tighter than ||. For example, Property with Button view yields an empty
        // list.
        public override List<IStiMeter> GetMeters()
        {
            var list = new List<IStiMeter>();

            if (StiDatePickerHelper.IsVariableSpecifiedAsValue(this))
            {
                list.Add(this.ValueMeter);
            }
            else if (this.ValueMeter != null)
            {
                if (this.SelectionMode == StiDateSelectionMode.DateList || 
                    this.SelectionMode == StiDateSelectionMode.Property && 
                    this.ViewMode == StiDateViewMode.Calendar
                    )
                    list.Add(this.ValueMeter);
            }

            return list;
        }

        // Uses the same mode test as GetMeters, without the variable check. Data names come from
        // the meter only in those modes, and otherwise from the base implementation.
        public override List<string> RetrieveUsedDataNames()
        {
            if (this.ValueMeter != null)
            {
                if (this.SelectionMode == StiDateSelectionMode.DateList ||
                        this.SelectionMode == StiDateSelectionMode.Property &&
                        this.ViewMode == StiDateViewMode.Calendar
                        )
                    return StiUsedDataHelper.GetMany(this.ValueMeter);
            }

            return base.RetrieveUsedDataNames();
        }


        // The element counts as defined once a value meter exists.
        [Browsable(false)]
        public override bool IsDefined => this.ValueMeter != null;
        #endregion

        #region IStiDatePickerElement
        // This is the date condition saved under Condition, defaulting to Contained.
        [Browsable(false)]
        [StiSerializable]
        [DefaultValue(StiDateCondition.Contained)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiDateCondition Condition { get; set; } = StiDateCondition.Contained;

        // No initializer is set here, so a new element starts with the enum's zero value.
        [Browsable(false)]
        [StiSerializable]
        [DefaultValue(StiDateSelectionMode.Property)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiDateSelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Gets or sets initial range selection source.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiInitialDateRangeSelectionSource.Variable)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Browsable(false)]
        public StiInitialDateRangeSelectionSource InitialRangeSelectionSource { get; set; } = StiInitialDateRangeSelectionSource.Variable;

        // Read by ApplyDefaultFilters only when InitialRangeSelectionSource is Selection and the
        // bound variable has a range type.
        [Browsable(false)]
        [StiSerializable]
        [DefaultValue(StiInitialDateRangeSelection.CurrentMonth)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiInitialDateRangeSelection InitialRangeSelection { get; set; } = StiInitialDateRangeSelection.CurrentMonth;

        // This is the single meter the element is built on. GetMeters, RetrieveUsedDataNames,
        // IsDefined and GetIdentityFilters all read it.
        [StiSerializable(StiSerializationVisibility.Class)]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiValueDatePickerMeter ValueMeter { get; set; }

        // Both overloads clear the meter on null input. Otherwise the date-picker meter helper
        // builds a new value meter from the cell or meter.
        public void AddValueMeter(IStiAppDataCell cell) => this.ValueMeter = cell != null ? StiMeterHelper.DatePicker.GetValue(cell) : null;

        public void AddValueMeter(IStiMeter meter) => this.ValueMeter = meter != null ? StiMeterHelper.DatePicker.GetValue(meter as StiMeter) : null;

        // The remaining members read, clear or reset the value meter. CreateNewValueMeter always
        // discards any existing meter.
        public IStiMeter GetValueMeter() => this.ValueMeter;

        public void RemoveValueMeter () => this.ValueMeter = null;

        public void CreateNewValueMeter() => this.ValueMeter = new StiValueDatePickerMeter();

        // Takes the first value meter of the source element, or failing that its first measure
        // meter, and copies its settings through a JSON round trip in Report mode. An existing
        // ValueMeter is reused rather than replaced. With no suitable meter, or a null meter list,
        // nothing changes.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();

            var meter =
                meters?.FirstOrDefault(m => m is IStiValueMeter) as StiMeter
                ??
                meters?.FirstOrDefault(m => m is IStiMeasureMeter) as StiMeter;

            if (meter != null)
            {
                this.ValueMeter = this.ValueMeter ?? new StiValueDatePickerMeter();
                this.ValueMeter.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));
            }
        }
        #endregion

        #region IStiFont
        /// <summary>
        /// Gets the list of all component fonts.
        /// </summary>
        public override List<StiFont> GetFonts()
        {
            // Adds this element's font to the base list, then Distinct drops repeats according to
            // StiFont equality.
            var fonts = base.GetFonts();
            fonts.Add(new StiFont(this.Font));

            return fonts.Distinct().ToList();
        }
        #endregion

        #region IStiSimpleShadow
        /// <summary>
        /// Gets or sets a value indicating component shadow.
        /// </summary>
        [StiSerializable]
        [Description("Shadow settings of the component.")]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiOrder(269)]
        public StiSimpleShadow Shadow
        {
            // The setter refreshes only when a different shadow instance is assigned. Changing the
            // properties of the current shadow raises no refresh.
            get 
            {
                return this.shadow;
            }
            set
            {
                if (this.shadow != value)
                {
                    this.shadow = value;
                    this.InvokeRefreshControl("Shadow");
                }
            }
        }
        // A new element starts with a default shadow, which ShouldSerializeShadow treats as not
        // worth writing.
        private StiSimpleShadow shadow = new StiSimpleShadow();

        // Serialized when the shadow is null or differs from its default.
        private bool ShouldSerializeShadow()
        {
            return this.Shadow == null || !this.Shadow.IsDefault;
        }
        #endregion

        #region IStiCornerRadius
        /// <summary>
        /// Gets or sets radius of the rectangle's corners
        /// </summary>
        [StiSerializable]
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiOrder(150)]
        public StiCornerRadius CornerRadius
        {
            // Like Shadow, this refreshes only on reference change.
            get 
            {
                return this.cornerRadius;
            }
            set
            {
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    this.InvokeRefreshControl("CornerRadius");
                }
            }
        }
        
        // The radius starts at 0 on all corners.
        private StiCornerRadius cornerRadius = new StiCornerRadius(0);

        // Serialized when the radius is null or not the default.
        private bool ShouldSerializeCornerRadius()
        {
            return this.CornerRadius == null || !this.CornerRadius.IsDefault;
        }
        #endregion

        /// <summary>
        /// Gets or sets group of DatePicker
        /// </summary>
        [StiSerializable]
        [StiCategory("DatePicker")]
        [DefaultValue("")]
        [StiOrder(101)]
        [StiPropertyLevel(StiLevel.Standard)]
        public string Group { get; set; } = "";
        
        #region IStiPadding

        /// <summary>
        /// Gets or sets interior spacing distance.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(StiPadding), "0,0,0,0")]
        [StiCategory("Behavior")]
        [StiOrder(300)]
        [Description("Specifies the interior spacing of the component.")]
        [StiPropertyLevel(StiLevel.Basic)]
        public override StiPadding Padding
        {
            // In Calendar view the padding is always reported as zero, whatever is stored. The
            // setter still stores the value in the base, so switching back to Button view restores
            // the stored padding.
            get
            {
                if (this.ViewMode == StiDateViewMode.Calendar)
                    return new StiPadding(0, 0, 0, 0);
                
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }
        #endregion

        #region SelectorFilters
        // Defaults to Or, which matches the default passed when saving.
        [StiSerializable]
        [DefaultValue(StiFilterInclusionMode.Or)]
        [StiCategory("Behavior")]
        [Description("Specifies the mode in which this element applies to the filter.")]
        [StiOrder(198)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiFilterInclusionMode InclusionMode { get; set; } = StiFilterInclusionMode.Or;
        #endregion

        #region StiComponent override
        // This sets the element's place in the toolbox.
        public override int ToolboxPosition => 318;

        public override string LocalizedName => StiLocalization.Get("Components", "StiDatePicker");

        // The 40-unit height of this rectangle is the source of the fixed height used by
        // FixedHeight, MinSize and MaxSize.
        [Browsable(false)]
        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 200, 40);

        // View mode changes what Padding returns and whether GetMeters and RetrieveUsedDataNames
        // use the value meter.
        [StiSerializable]
        [DefaultValue(StiDateViewMode.Button)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Specifies the visual mode used to draw this component.")]
        [Browsable(false)]
        public StiDateViewMode ViewMode
        {
            get
            {
                return this.viewMode;
            }
            set
            {
                if (this.viewMode != value)
                {
                    this.viewMode = value;
                    this.InvokeRefreshControl("ViewMode");
                }
            }
        }

        private StiDateViewMode viewMode = StiDateViewMode.Button;

        // The parameterless constructor chains to the rectangle constructor with an empty
        // rectangle.
        public StiDatePickerElement() : this(RectangleD.Empty)
        {
        }

        public StiDatePickerElement(RectangleD rect) : base(rect)
        {
        }


        // The minimum is zero wide and as tall as the 40-unit default aligned to the current
        // page's grid. With no report or no current page it is empty. Assignments are ignored.
        [StiNonSerialized]
        [Browsable(false)]
        public override SizeD MinSize
        {
            get
            {
                var page = Report?.GetCurrentPage();
                if (page == null)
                    return SizeD.Empty;
                var size = StiAlignValue.AlignToMaxGrid(this.DefaultClientRectangle.Height, page.GridSize, true);
                return new SizeD(0, size);
            }
            set
            {
            }
        }

        // The setter acts only on a change. Turning it on snaps Height to the grid-aligned default
        // height and reads Page to get the grid size. Turning it off leaves Height as it is.
        [DefaultValue(true)]
        [StiSerializable]
        [StiCategory("Behavior")]
        [StiOrder(174)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Indicates that this element has fixed height or not.")]
        public bool FixedHeight
        {
            get
            {
                return fixedHeight;
            }
            set
            {
                if (fixedHeight != value)
                {
                    this.fixedHeight = value;
                    if (value)
                        this.Height = StiAlignValue.AlignToMaxGrid(this.DefaultClientRectangle.Height, this.Page.GridSize, true);
                }
            }
        }

        private bool fixedHeight = true;

        // While the height is fixed, the maximum is computed exactly like MinSize, so the minimum
        // and maximum heights coincide and the height is locked. Otherwise the base limits apply.
        // Assignments are ignored while the height is fixed.
        public override SizeD MaxSize
        {
            get
            {
                if (!FixedHeight)
                    return base.MaxSize;

                var page = Report?.GetCurrentPage();
                if (page == null)
                    return SizeD.Empty;

                var size = StiAlignValue.AlignToMaxGrid(this.DefaultClientRectangle.Height, page.GridSize, true);
                return new SizeD(0, size);
            }
            set
            {
                if (!FixedHeight)
                    base.MaxSize = value;
            }
        }

        // Points to the help topic for date-picker data filtering.
        public override string HelpUrl => StiHelpProvider.Dashboard.DataFilteringDatePicker;

        // Forwards to the base event unchanged. It is overridden only to attach attributes that
        // exclude the event from serialization and hide it.
        [StiNonSerialized]
        [StiEventHide]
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
    }
}
