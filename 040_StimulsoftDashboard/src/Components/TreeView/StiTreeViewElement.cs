/*
 * A dashboard tree-view filter element that keeps a list of key meters describing the tree's data,
 * several lists of filter, action and sort rules, and appearance settings. The designer, painters,
 * visualizers and export tool are bound through the class attributes, and the element itself
 * handles cloning, JSON save and load, and editing of its key meter list. Filtering hooks come
 * through IStiFilterElement: a parent key, default user filters from StiTreeViewHelper, and
 * identity filters built as EqualTo rules keyed by this element. Style and CustomStyleName setters
 * keep each other consistent, and most property setters raise InvokeRefreshControl only when the
 * value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Components.Helpers;

namespace Stimulsoft.Dashboard.Components.TreeView;

// The designer, painters, visualizers and export tool are named here as assembly-qualified type
// strings that embed StiOptions.Engine.AssemblyVersion, so those types are looked up by name
// rather than referenced from this file.
[StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiTreeView.png")]
[StiContextTool(typeof(IStiComponentDesigner))]
[StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiTreeViewElementExportTool, Stimulsoft.Dashboard.Export, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
[StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiTreeViewElementDesigner, Stimulsoft.Dashboard.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
[StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiTreeViewElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
[StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiTreeViewElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
[StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiTreeViewElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
[StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiTreeViewElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
[StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiTreeViewElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
public class StiTreeViewElement :
    StiElement,
    IStiTreeViewElement,
    IStiFilterElement,
    IStiUserFilters,
    IStiGlobalizationProvider
{
    #region Properties

    // Free string, empty by default; SaveToJsonObject writes it only when it is neither null nor
    // empty.
    [DefaultValue("")]
    [StiCategory("TreeView")]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiOrder(102)]
    [StiSerializable]
    public string Group { get; set; } = "";

    /// <summary>
    /// Gets or sets a value of mode in which this element is applied to the filter.
    /// </summary>
    [StiOrder(198)]
    [DefaultValue(StiFilterInclusionMode.OutOfShown)]
    [StiCategory("Behavior")]
    [StiSerializable]
    [TypeConverter(typeof(StiEnumConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
    [Description("Specifies the mode in which this element applies to the filter.")]
    public StiFilterInclusionMode InclusionMode { get; set; } = StiFilterInclusionMode.OutOfShown;

    /// <summary>
    /// Gets or sets a value of title settings for the filter.
    /// </summary>
    [StiOrder(490)]
    [StiCategory("Behavior")]
    [StiSerializable(StiSerializationVisibility.Class)]
    [TypeConverter(typeof(StiTitleConverter))]
    public IStiTitle Title { get; set; } = new StiTitle();

    // Backing field for Style; the CustomStyleName setter writes it directly, which skips the
    // Style setter, so no Style refresh is raised and the custom name is not cleared.
    private StiElementStyleIdent style = StiElementStyleIdent.Auto;
    [StiOrder(280)]
    [DefaultValue(StiElementStyleIdent.Auto)]
    [StiCategory("Appearance")]
    [StiSerializable]
    [StiPropertyLevel(StiLevel.Basic)]
    [TypeConverter(typeof(StiElementStyleConverter))]
    [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
    [Description("Specifies the visual style used to draw this component.")]
    public StiElementStyleIdent Style
    {
        get
        {
            return style;
        }
        set
        {
            // Acts only on a real change. Leaving Custom clears the custom name through its
            // setter, so switching Custom to Auto raises a CustomStyleName refresh first and then
            // the Style refresh below.
            if (style != value)
            {
                style = value;

                // Clearing the name with an empty string does not push style back to Custom,
                // because the CustomStyleName setter ignores blank values.
                if (value != StiElementStyleIdent.Custom)
                    CustomStyleName = string.Empty;

                InvokeRefreshControl(nameof(Style));
            }
        }
    }

    // Backing field for CustomStyleName; SaveToJsonObject writes Style before CustomStyleName, so
    // on load a non-blank name leaves the style at Custom in either order.
    private string customStyleName = "";
    [DefaultValue("")]
    [StiSerializable]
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

                // A non-blank name forces the style field to Custom. Empty or whitespace-only
                // names leave the current style unchanged.
                if (!string.IsNullOrWhiteSpace(value))
                    style = StiElementStyleIdent.Custom;

                InvokeRefreshControl(nameof(CustomStyleName));
            }
        }
    }

    // Runtime selection state. Like SelectedKey, SelectedLabel and SelectedIndex it has no
    // StiSerializable attribute, and SaveToJsonObject does not write it.
    [Browsable(false)]
    [DefaultValue(null)]
    public object SelectedValue { get; set; }

    [Browsable(false)]
    [DefaultValue(null)]
    public string SelectedKey { get; set; }

    [Browsable(false)]
    [DefaultValue(null)]
    public string SelectedLabel { get; set; }

    [Browsable(false)]
    [DefaultValue(null)]
    public int SelectedIndex { get; set; }

    // Read and written through IStiFilterElement.GetParentKey and SetParentKey; it is saved to
    // JSON only when non-empty.
    [Browsable(false)]
    [DefaultValue(null)]
    [StiSerializable]
    public string ParentKey { get; set; }

    /// <summary>
    /// Collection of KeyMeter.
    /// </summary>
    [StiSerializable(StiSerializationVisibility.List)]
    [TypeConverter(typeof(StiMeterListConverter))]
    [Browsable(false)]
    public List<StiKeyTreeViewMeter> KeyMeters { get; set; } = new List<StiKeyTreeViewMeter>();

    // Delegates to GetMeters, so both return the same content.
    public override List<IStiMeter> FetchAllMeters()
    {
        return GetMeters();
    }

    public override List<IStiMeter> GetMeters()
    {
        // A fresh list is built on each call, so adding to or removing from the result leaves
        // KeyMeters unchanged. The meter objects themselves are the same references.
        var meters = new List<IStiMeter>();
        meters.AddRange(KeyMeters);

        return meters;
    }

    // Used data names are gathered from the key meters only; the rule lists are not consulted.
    public override List<string> RetrieveUsedDataNames() => StiUsedDataHelper.GetMany(KeyMeters);

    [Browsable(false)]
    public override bool IsDefined
    {
        get
        {
            // The property pattern treats a null list as not defined, so the element counts as
            // defined only with at least one key meter.
            return KeyMeters is { Count: > 0 };
        }
    }

    /// <summary>
    /// Gets or sets a value of user filters.
    /// </summary>
    [Browsable(false)]
    [StiSerializable(StiSerializationVisibility.List)]
    public virtual List<StiDataFilterRule> UserFilters
    {
        get
        {
            return userFilters;
        }
        // Assigning the same list reference raises no refresh. Mutating the list in place also
        // raises none.
        set
        {
            if (userFilters != value)
            {
                userFilters = value;
                InvokeRefreshControl(nameof(UserFilters));
            }
        }
    }
    private List<StiDataFilterRule> userFilters = [];

    #region Data Transformation

    [StiSerializable(StiSerializationVisibility.List)]
    [Browsable(false)]
    public List<StiDataActionRule> TransformActions { get; set; } = [];

    [StiSerializable(StiSerializationVisibility.List)]
    [Browsable(false)]
    public virtual List<StiDataFilterRule> TransformFilters { get; set; } = [];

    [StiSerializable(StiSerializationVisibility.List)]
    [Browsable(false)]
    public List<StiDataSortRule> TransformSorts { get; set; } = [];

    // The value here is a bare object. Whether the transformation counts as non-default is decided
    // from the three Transform lists by ShouldSerializeDataTransformation.
    [Editor("Stimulsoft.Report.Components.Design.StiDataTransformationEditor, Stimulsoft.Report.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
    [StiOrder(101)]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiCategory("TreeView")]
    [TypeConverter(typeof(StiDataTransformationConverter))]
    public object DataTransformation { get; set; } = new object();

    // Returns true as soon as any of the three Transform lists is null or has items. For example,
    // empty actions and filters with one sort give true. DataFilters is not considered here.
    private bool ShouldSerializeDataTransformation()
    {
        if (TransformActions == null || TransformActions.Any())
            return true;

        if (TransformFilters == null || TransformFilters.Any())
            return true;

        if (TransformSorts == null || TransformSorts.Any())
            return true;

        return false;
    }

    // The exact negation of the check above, exposed publicly because that check is private.
    public bool IsDefaultDataTransformation()
    {
        return !ShouldSerializeDataTransformation();
    }

    [StiSerializable(StiSerializationVisibility.List)]
    [Browsable(false)]
    public virtual List<StiDataFilterRule> DataFilters
    {
        get
        {
            return dataFilters;
        }
        // Like UserFilters, only a new list reference triggers InvokeRefreshControl.
        set
        {
            if (dataFilters != value)
            {
                dataFilters = value;
                InvokeRefreshControl(nameof(DataFilters));
            }
        }
    }
    private List<StiDataFilterRule> dataFilters = [];

    #endregion Data Transformation

    [StiSerializable]
    [StiCategory("Appearance")]
    [StiOrder(180)]
    [Description("The font used to display text in the component.")]
    [TypeConverter(typeof(StiExpressionFontConverter))]
    [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
    public Font Font
    {
        get
        {
            return font;
        }
        set
        {
            if (font != value)
            {
                font = value;
                InvokeRefreshControl(nameof(Font));
            }
        }
    }
    // Arial 8 regular is the default that both ShouldSerializeFont and AddPropertyFontArial8 in
    // SaveToJsonObject compare against.
    private Font font = new Font("Arial", 8);

    // Any difference in name, point size or style, or a null font, counts as non-default. Arial 9
    // returns true, and Arial 8 bold also returns true.
    private bool ShouldSerializeFont()
    {
        return Font == null ||
            Font.Name != "Arial" ||
            Font.SizeInPoints != 8 ||
            Font.Style != FontStyle.Regular;
    }

    /// <summary>
    /// Gets or sets a value the foreground color of this component.
    /// </summary>
    [StiSerializable]
    [StiCategory("Appearance")]
    [StiOrder(210)]
    [Description("The foreground color of this component, which is used to display text.")]
    [StiExpressionAllowed]
    [TypeConverter(typeof(StiExpressionStyleColorConverter))]
    [DefaultValue(typeof(Color), "Transparent")]
    [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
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
                InvokeRefreshControl(nameof(ForeColor));
            }
        }
    }
    // Transparent is the default shared by the DefaultValue attribute, ShouldSerializeForeColor
    // and the AddPropertyColor call in SaveToJsonObject.
    private Color foreColor = Color.Transparent;

    private bool ShouldSerializeForeColor()
    {
        return ForeColor != Color.Transparent;
    }

    // Hidden from the property grid; AddPropertyBool in SaveToJsonObject writes it.
    [StiSerializable]
    [DefaultValue(false)]
    [Browsable(false)]
    [TypeConverter(typeof(StiBoolConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
    public bool ShowAllValue { get; set; }

    [StiSerializable]
    [DefaultValue(false)]
    [Browsable(false)]
    [TypeConverter(typeof(StiBoolConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
    public bool ShowBlanks { get; set; }

    // Toggle matches the default passed to AddPropertyEnum on save, so a Toggle value is left out
    // of the JSON.
    [StiSerializable]
    [DefaultValue(StiItemSelectionMode.Toggle)]
    [TypeConverter(typeof(StiEnumConverter))]
    [Browsable(false)]
    public StiItemSelectionMode SelectionMode { get; set; } = StiItemSelectionMode.Toggle;

    // Selection matches the default passed to AddPropertyEnum on save, so a Selection value is
    // left out of the JSON.
    [StiSerializable]
    [DefaultValue(StiItemFilterMode.Selection)]
    [TypeConverter(typeof(StiEnumConverter))]
    [Browsable(false)]
    public StiItemFilterMode FilterMode { get; set; } = StiItemFilterMode.Selection;

    // General format is the default. SaveToJsonObject writes TextFormat only when it is a
    // non-null, non-general service.
    [StiOrder(480)]
    [StiCategory("Behavior")]
    [StiSerializable(StiSerializationVisibility.Class)]
    [StiWpfEditor(StiWpfEditorType.TextFormat)]
    [StiPropertyLevel(StiLevel.Standard)]
    [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
    public StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();

    #endregion Properties
    #region ICloneable

    // The cast relies on base.Clone returning a StiTreeViewElement.
    public override object Clone(bool cloneProperties)
    {
        var element = base.Clone(cloneProperties) as StiTreeViewElement;

        // Each rule and meter list is rebuilt from cloned items, so the copy shares no list or
        // list entry with the original and edits to one do not leak into the other.
        element.KeyMeters = KeyMeters
            .Select(c => c.Clone() as StiKeyTreeViewMeter)
            .ToList();

        element.UserFilters = UserFilters
            .Select(c => c.Clone() as StiDataFilterRule)
            .ToList();

        element.TransformActions = TransformActions
            .Select(c => c.Clone() as StiDataActionRule)
            .ToList();

        element.TransformFilters = TransformFilters
            .Select(c => c.Clone() as StiDataFilterRule)
            .ToList();

        element.TransformSorts = TransformSorts
            .Select(c => c.Clone() as StiDataSortRule)
            .ToList();

        element.DataFilters = DataFilters
            .Select(c => c.Clone() as StiDataFilterRule)
            .ToList();

        // TextFormat is cloned without a null check. Title, Shadow and CornerRadius below use
        // null-conditional calls, so a null value stays null in the copy.
        element.TextFormat = (StiFormatService)TextFormat.Clone();
        element.Title = ((StiTitle)Title)?.Clone() as StiTitle;
        element.Shadow = (StiSimpleShadow)Shadow?.Clone();
        element.CornerRadius = CornerRadius?.Clone() as StiCornerRadius;

        return element;
    }

    #endregion ICloneable
    #region IStiJsonSerializable

    // The base state is written first, then this element's properties. Most helpers take a default
    // value and skip properties that hold it, for example SelectionMode Toggle or Style Auto.
    public override JObject SaveToJsonObject(StiJsonSaveMode mode)
    {
        var jObject = base.SaveToJsonObject(mode);

        jObject.AddPropertyStringNullOrEmpty(nameof(ParentKey), ParentKey);

        // Each rule list is written as a JObject through JObjectCollection; LoadFromJsonObject
        // reads these back from that object's property values in order.
        jObject.AddPropertyJObject(nameof(TransformActions), StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformActions, mode));
        jObject.AddPropertyJObject(nameof(TransformFilters), StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformFilters, mode));
        jObject.AddPropertyJObject(nameof(TransformSorts), StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformSorts, mode));

        jObject.AddPropertyJObject(nameof(DataFilters), StiJsonReportObjectHelper.Serialize.JObjectCollection(DataFilters, mode));

        jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Transparent);
        jObject.AddPropertyFontArial8(nameof(Font), Font);
        jObject.AddPropertyBool(nameof(ShowAllValue), ShowAllValue);
        jObject.AddPropertyBool(nameof(ShowBlanks), ShowBlanks);

        jObject.AddPropertyJObject(nameof(KeyMeters), StiJsonReportObjectHelper.Serialize.JObjectCollection(KeyMeters, mode));

        // Title is saved as a nested object only when present. The cast assumes the IStiTitle is a
        // StiTitle.
        if (Title != null)
            jObject.AddPropertyJObject(nameof(Title), ((StiTitle)Title).SaveToJsonObject(mode));

        jObject.AddPropertyEnum(nameof(SelectionMode), SelectionMode, StiItemSelectionMode.Toggle);
        jObject.AddPropertyEnum(nameof(FilterMode), FilterMode, StiItemFilterMode.Selection);
        jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Auto);
        jObject.AddPropertyStringNullOrEmpty(nameof(Group), Group);
        jObject.AddPropertyEnum(nameof(InclusionMode), InclusionMode, StiFilterInclusionMode.OutOfShown);
        jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);
        jObject.AddPropertyCornerRadius(nameof(CornerRadius), CornerRadius);
        jObject.AddPropertyShadow(nameof(Shadow), Shadow);

        // A general format service is the default and is omitted, so on load TextFormat keeps its
        // initializer value.
        if (TextFormat is not StiGeneralFormatService && TextFormat != null)
            jObject.AddPropertyJObject(nameof(TextFormat), TextFormat.SaveToJsonObject(mode));

        return jObject;
    }

    // The base loads its own state first. The switch then handles this element's property names,
    // and any other name falls through with no effect here.
    public override void LoadFromJsonObject(JObject jObject)
    {
        base.LoadFromJsonObject(jObject);

        // Scalar properties are assigned through their setters, so change refreshes fire during
        // load.
        foreach (var property in jObject.Properties())
        {
            switch (property.Name)
            {
                case nameof(ParentKey):
                    ParentKey = property.DeserializeString();
                    break;

                case nameof(TransformActions):
                    // Collections are appended with AddRange rather than replaced, so loading into
                    // an element that already holds rules or meters adds to them.
                    TransformActions.AddRange(property.Value.ToObject<JObject>().Properties().Select(p => StiDataActionRule.LoadFromJson((JObject)p.Value)));
                    break;

                case nameof(TransformFilters):
                    TransformFilters.AddRange(property.Value.ToObject<JObject>().Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                    break;

                case nameof(TransformSorts):
                    TransformSorts.AddRange(property.Value.ToObject<JObject>().Properties().Select(p => StiDataSortRule.LoadFromJson((JObject)p.Value)));
                    break;

                case nameof(DataFilters):
                    DataFilters.AddRange(property.Value.ToObject<JObject>().Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                    break;

                case nameof(ForeColor):
                    ForeColor = property.DeserializeColor();
                    break;

                case nameof(Font):
                    // The current Font is passed in as the starting point for deserialization.
                    Font = property.DeserializeFont(Font);
                    break;

                case nameof(ShowAllValue):
                    ShowAllValue = property.DeserializeBool();
                    break;

                case nameof(ShowBlanks):
                    ShowBlanks = property.DeserializeBool();
                    break;

                case nameof(Title):
                    Title = StiTitle.CreateFromJsonObject((JObject)property.Value);
                    break;

                case nameof(KeyMeters):
                    // Each entry is cast to StiKeyTreeViewMeter, so the JSON must describe
                    // tree-view key meters or the cast throws InvalidCastException.
                    KeyMeters.AddRange(property.Value.ToObject<JObject>().Properties().Select(p => (StiKeyTreeViewMeter)StiMeterLoader.LoadFromJson((JObject)p.Value)));
                    break;

                case nameof(SelectionMode):
                    SelectionMode = property.DeserializeEnum<StiItemSelectionMode>();
                    break;

                case nameof(FilterMode):
                    FilterMode = property.DeserializeEnum<StiItemFilterMode>();
                    break;

                case nameof(Style):
                    Style = property.DeserializeEnum<StiElementStyleIdent>();
                    break;

                case nameof(Group):
                    Group = property.DeserializeString();
                    break;

                case nameof(InclusionMode):
                    InclusionMode = property.DeserializeEnum<StiFilterInclusionMode>();
                    break;

                case nameof(CustomStyleName):
                    CustomStyleName = property.DeserializeString();
                    break;

                case nameof(TextFormat):
                    TextFormat = StiFormatService.CreateFromJsonObject((JObject)property.Value);
                    break;

                case nameof(Shadow):
                    Shadow = property.DeserializeSimpleShadow();
                    break;

                case nameof(CornerRadius):
                    CornerRadius = property.DeserializeCornerRadius();
                    break;
            }
        }
    }

    #endregion IStiJsonSerializable
    #region IStiFilterElement

    string IStiFilterElement.GetParentKey()
    {
        return ParentKey;
    }

    void IStiFilterElement.SetParentKey(string key)
    {
        ParentKey = key;
    }

    void IStiFilterElement.ApplyDefaultFilters()
    {
        // StiTreeViewHelper supplies the defaults for this element.
        var userFilters = StiTreeViewHelper.FetchDefaultUserFilters(this);

        // A null result leaves the current user filters untouched. An empty list replaces them,
        // which clears them.
        if (userFilters == null)
            return;

        UserFilters = userFilters;
    }

    List<StiDataFilterRule> IStiFilterElement.GetIdentityFilters()
    {
        // One EqualTo rule is built per expression returned by GetValueMeterExpressions. Each rule
        // carries this element's Key and uses the expression as Path, and no comparison value is
        // set here. Two expressions yield two rules, and none yields an empty list.
        return StiTreeViewHelper.GetValueMeterExpressions(this).Select((m) => new StiDataFilterRule
        {
            Condition = StiDataFilterCondition.EqualTo,
            ElementKey = Key,
            Path = m
        }).ToList();
    }

    #endregion IStiFilterElement
    #region IStiItemElement

    public IStiMeter GetKeyMeter(IStiAppDataCell cell)
    {
        // A null cell yields null. Otherwise a new key meter is built from the cell and returned
        // without being added to KeyMeters.
        if (cell == null)
            return null;

        return StiMeterHelper.TreeView.GetKey(cell);
    }

    public IStiMeter GetKeyMeterByIndex(int index)
    {
        // Only the upper bound is checked. An index equal to or past Count returns null, while a
        // negative index reaches the list indexer, which throws ArgumentOutOfRangeException.
        if (index >= KeyMeters.Count)
            return null;

        return KeyMeters[index];
    }

    public void InsertKeyMeter(int index, IStiMeter meter)
    {
        // Meters that are not StiKeyTreeViewMeter are ignored without error.
        if (meter is StiKeyTreeViewMeter in_meter)
        {
            // An in-range index inserts before the item at that position. Anything else, negative
            // or at least Count, appends. With two meters, index 1 places the new meter second,
            // and index 5 places it third.
            if (index >= 0 && index < KeyMeters.Count)
                KeyMeters.Insert(index, in_meter);
            else
                KeyMeters.Add(in_meter);
        }
    }

    public void RemoveKeyMeter(int index)
    {
        // Indexes at or past Count are ignored.
        if (index < KeyMeters.Count)
            KeyMeters.RemoveAt(index);
    }

    public void RemoveAllKeyMeters()
    {
        KeyMeters.Clear();
    }

    // Appends a meter with default settings and returns it so the caller can configure it in
    // place.
    public IStiMeter AddNewKeyMeter()
    {
        var meter = new StiKeyTreeViewMeter();
        KeyMeters.Add(meter);

        return meter;
    }

    public void AddKey(IStiAppDataCell cell)
    {
        // Recreates the list if it was set to null. Unlike GetKeyMeter, the cell is passed on
        // without a null check.
        KeyMeters ??= [];

        KeyMeters.Add(StiMeterHelper.TreeView.GetKey(cell));
    }

    public void ConvertFrom(IStiElement element)
    {
        var meters = element.FetchAllMeters();

        // Prefers the first value meter of the source element and falls back to the first measure
        // meter. A null meter list or a match that is not a StiMeter leaves meter null.
        var meter = (meters?.FirstOrDefault(m => m is IStiValueMeter)
            ?? meters?.FirstOrDefault(m => m is IStiMeasureMeter))
            as StiMeter;

        if (meter != null)
        {
            var newMeter = new StiKeyTreeViewMeter();
            // Settings are copied by a JSON round trip in Report mode, so matching properties
            // carry over into the new tree-view meter type.
            newMeter.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));

            // KeyMeters is replaced only when a source meter was found. Otherwise it stays as it
            // was.
            KeyMeters.Clear();
            KeyMeters.Add(newMeter);
        }
    }

    #endregion IStiItemElement
    #region IStiGlobalizationProvider

    // Mirrors the save condition for non-null values. A null TextFormat returns true here, while
    // SaveToJsonObject skips it.
    private bool ShouldSerializeTextFormat()
    {
        return TextFormat is not StiGeneralFormatService;
    }

    void IStiGlobalizationProvider.SetString(string propertyName, string value)
    {
        // Only the "Title.Text" key is handled; any other name is ignored silently here, while
        // GetString throws for it.
        if (propertyName == "Title.Text")
            Title.Text = value;
    }

    string IStiGlobalizationProvider.GetString(string propertyName)
    {
        if (propertyName == "Title.Text")
            return Title.Text;

        // Any key other than the one listed by GetAllStrings ends here with an ArgumentException.
        throw new ArgumentException("Property with name " + propertyName);
    }

    // Lists the single key that SetString and GetString accept.
    string[] IStiGlobalizationProvider.GetAllStrings()
    {
        return [
            "Title.Text"
        ];
    }

    #endregion IStiGlobalizationProvider

    public override List<StiFont> GetFonts()
    {
        var list = base.GetFonts();

        // The element's own font is added to the fonts collected by the base, and Distinct then
        // drops duplicates according to StiFont equality.
        list.Add(new StiFont(Font));

        return list.Distinct().ToList();
    }

    [StiSerializable]
    [Description("Shadow settings of the component.")]
    [StiCategory("Appearance")]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiOrder(269)]
    public StiSimpleShadow Shadow
    {
        get
        {
            return shadow;
        }
        set
        {
            // Only a new reference raises the refresh; changing fields inside the same shadow
            // object does not.
            if (shadow != value)
            {
                shadow = value;
                InvokeRefreshControl(nameof(Shadow));
            }
        }
    }
    private StiSimpleShadow shadow = new StiSimpleShadow();

    private bool ShouldSerializeShadow()
    {
        // A null shadow counts as non-default and so is serialized.
        return Shadow == null || !Shadow.IsDefault;
    }

    [StiSerializable]
    [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
    [StiCategory("Appearance")]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiOrder(150)]
    public StiCornerRadius CornerRadius
    {
        get
        {
            return cornerRadius;
        }
        set
        {
            // Only a new reference raises the refresh; editing the existing corner radius object
            // in place does not.
            if (cornerRadius != value)
            {
                cornerRadius = value;
                InvokeRefreshControl(nameof(CornerRadius));
            }
        }
    }
    // Corners start unrounded, built with a radius of 0.
    private StiCornerRadius cornerRadius = new StiCornerRadius(0);

    private bool ShouldSerializeCornerRadius()
    {
        // A null corner radius counts as non-default, like Shadow.
        return CornerRadius == null || !CornerRadius.IsDefault;
    }

    #region StiComponent
    public override int ToolboxPosition => 332;

    public override string LocalizedName =>
        StiLocalization.Get("Components", "StiTreeView");

    // New elements default to 200 by 300 units at the origin.
    [Browsable(false)]
    public override RectangleD DefaultClientRectangle =>
        new RectangleD(0, 0, 200, 300);

    public override string HelpUrl => StiHelpProvider.Dashboard.DataFilteringTreeView;

    // Overridden only to attach StiNonSerialized and StiEventHide; the value is still stored by
    // the base.
    [StiNonSerialized]
    [StiEventHide]
    public override StiClickEvent ClickEvent
    {
        get => base.ClickEvent;
        set => base.ClickEvent = value;
    }

    #endregion StiComponent

    #region Ctor

    // The parameterless form chains to the rectangle constructor with RectangleD.Empty.
    public StiTreeViewElement() : this(RectangleD.Empty)
    {
    }

    public StiTreeViewElement(RectangleD rect) : base(rect)
    {
        // Title already exists here because field initializers run before the constructor body. It
        // gets the localized element name and starts hidden, so enabling it shows that name.
        Title.Text = LocalizedName;
        Title.Visible = false;
    }

    #endregion Ctor
}
