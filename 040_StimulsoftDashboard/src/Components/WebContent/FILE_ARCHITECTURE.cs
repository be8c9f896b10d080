/*
 * Defines a dashboard element that holds a URL or an embed code, along with a key meter and a node
 * class for tree views. The element turns its URL into data meters in one of two ways. If the URL
 * contains brace blocks, each block becomes a meter. Otherwise, if the URL resolves through
 * StiHyperlinkProcessor to a data column, that column becomes the single meter. GetMeters builds
 * these meters, and FetchAllMeters and RetrieveUsedDataNames both rely on it. JSON save and load
 * round-trip the URL, embed code, shadow, corner radius and title, and Clone gives the copy its
 * own title, shadow and corner-radius objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.WebContent
{
    #region DorlaRelContentElement

    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.DorlaRelContent.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.DorlaRelContentElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.DorlaRelContentElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.DorlaRelContentElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.DorlaRelContentElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.DorlaRelContentElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.DorlaRelContentElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.DorlaRelContentElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiContextTool(typeof(IStiComponentDesigner))]
    [StiContextTool(typeof(IStiTitleElement))]
    public class DorlaRelContentElement : StiElement, IStiSimpleShadow, IStiCornerRadius, IDorlaRelContentElement, IStiTitleElement
    {
        #region Methods.override
        // The base clone copies the rest, then Title, Shadow and CornerRadius are replaced with
        // their own clones so the copy shares none of them with the source. A null Shadow or
        // CornerRadius stays null, and a Title that is not a StiTitle becomes null in the copy.
        public override object Clone(bool cloneProperties)
        {
            var element = base.Clone(cloneProperties) as DorlaRelContentElement;
            element.Title = (Title as StiTitle)?.Clone() as StiTitle;
            element.Shadow = Shadow?.Clone() as StiSimpleShadow;
            element.CornerRadius = CornerRadius?.Clone() as StiCornerRadius;

            return element;
        }

        // URL is written only when it is not null, but EmbedCode is always written. Title is
        // nested as its own JSON object and skipped when null, so a later load keeps the title
        // built by the constructor.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringIfNotNull(nameof(URL), URL);
            jObject.AddPropertyString(nameof(EmbedCode), EmbedCode);
            jObject.AddPropertyShadow(nameof(Shadow), Shadow);
            jObject.AddPropertyCornerRadius(nameof(CornerRadius), CornerRadius);

            if (Title != null)
                jObject.AddPropertyJObject(nameof(Title), (Title as StiTitle).SaveToJsonObject(mode), false);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            // Only these five names are read here, and the base call handles the rest. A key
            // absent from the JSON leaves the constructor's value in place.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Title):
                        Title = StiTitle.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(URL):
                        URL = (property.DeserializeString());
                        break;

                    case nameof(EmbedCode):
                        EmbedCode = (property.DeserializeString());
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
        #endregion

        #region Properties.override
        // True when either URL or EmbedCode has non-whitespace text; for example, URL "  " with
        // EmbedCode null gives false.
        [Browsable(false)]
        public override bool IsDefined => !string.IsNullOrWhiteSpace(URL) || !string.IsNullOrWhiteSpace(EmbedCode);

        [Browsable(false)]
        public override bool IsQuerable => IsURLExpressionOrHyperlinkDataColumnDefined;

        // Delegates to GetMeters, so each call builds a fresh list.
        public override List<IStiMeter> FetchAllMeters()
        {
            return GetMeters();
        }

        // The expression case wins over the hyperlink case. A URL of "page{Orders.Id}" yields one
        // meter for the block "Orders.Id", using it as key, expression and label alike. Without
        // braces, the column that the hyperlink resolves to against Report becomes the single
        // meter.
        public override List<IStiMeter> GetMeters()
        {
            // Neither an expression nor a resolvable data column means the element has no data
            // meters, and the list is empty rather than null.
            if (!IsURLExpressionOrHyperlinkDataColumnDefined)
                return new List<IStiMeter>();

            if (IsURLExpressionDefined)
            {
                return StiExpressionHelper.FetchBlocksFromExpression(URL)
                    .Select(e => new DorlaRelContentMeter(e, e, e)).Cast<IStiMeter>().ToList();
            }
            else
            {
                var realDataColumn = StiHyperlinkProcessor.GetRealDataColumnFromHyperlink(Report, URL);

                return new List<IStiMeter>
                {
                    new DorlaRelContentMeter(realDataColumn, realDataColumn, realDataColumn)
                };
            }
        }

        // Names are gathered from the meters and repeats are dropped, so two blocks naming the
        // same column report it once.
        public override List<string> RetrieveUsedDataNames()
        {
            return StiUsedDataHelper.GetMany(GetMeters()).Distinct().ToList();
        }
        #endregion

        #region IDorlaRelContentElement
        // Which form this text takes, plain, with brace blocks, or a hyperlink to a data column,
        // decides the meters that GetMeters returns.
        [DefaultValue(null)]
        [StiSerializable]
        [Browsable(false)]
        public string URL
        {
            get;
            set;
        }

        // An alternative to URL; IsDefined counts the element as defined when either one has text.
        [DefaultValue(null)]
        [StiSerializable]
        [Browsable(false)]
        public string EmbedCode
        {
            get;
            set;
        }
        #endregion

        #region IStiBrush
        [StiSerializable]
        [TypeConverter(typeof(StiExpressionColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(typeof(Color), "Transparent")]
        [StiOrder(110)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Appearance")]
        [Description("The background color of the component.")]
        [StiExpressionAllowed]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        #endregion

        #region IStiPaddingContainer
        [StiSerializable]
        [DefaultValue(typeof(StiPadding), "0,0,0,0")]
        [StiOrder(300)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Behavior")]
        [Description("Specifies the interior spacing of the component.")]
        public override StiPadding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        // Padding is left out of serialization when every side is zero, which matches the zero
        // padding set by the constructor.
        private bool ShouldSerializePadding()
        {
            return !Padding.IsEmpty;
        }
        #endregion

        #region IStiSimpleShadow
        // Starts as a new default shadow, so the getter returns an object until someone assigns
        // null.
        private StiSimpleShadow shadow = new StiSimpleShadow();        
        [StiSerializable]
        [Description("Shadow settings of the component.")]
        [StiOrder(269)]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiSimpleShadow Shadow
        {
            get
            {
                return this.shadow;
            }
            set
            {
                // A refresh is raised only when the new value differs by the != operator, so
                // assigning the current instance again triggers no redraw.
                if (this.shadow != value)
                {
                    this.shadow = value;
                    InvokeRefreshControl(nameof(Shadow));
                }
            }
        }

        // The shadow is serialized when it is null or differs from the defaults, and a default
        // shadow is omitted.
        private bool ShouldSerializeShadow()
        {
            return Shadow == null || !Shadow.IsDefault;
        }
        #endregion

        #region IStiCornerRadius
        // Starts with a radius of zero on every corner.
        private StiCornerRadius cornerRadius = new StiCornerRadius(0f);
        [StiSerializable]
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
        [StiOrder(150)]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                // Same change check as Shadow: the refresh fires only when a different value is
                // assigned.
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    InvokeRefreshControl("CornerRadius");
                }
            }
        }

        // The rule matches Shadow: the corner radius is written when it is null or not default.
        private bool ShouldSerializeCornerRadius()
        {
            return CornerRadius == null || !CornerRadius.IsDefault;
        }
        #endregion

        #region IStiElement.override
        public override int ToolboxPosition => 312;

        public override string LocalizedName => Loc.Get("Components", "DorlaRelContent");

        [Browsable(false)]
        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 120, 120);

        public override string HelpUrl => StiHelpProvider.Dashboard.WebContent;

        // The click event is hidden from the event list and excluded from serialization for this
        // element.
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

        #region Properties
        // This decides IsQuerable and whether GetMeters returns anything.
        [Browsable(false)]
        public bool IsURLExpressionOrHyperlinkDataColumnDefined => IsURLExpressionDefined || IsHyperlinkDataColumnDefined;

        // Both braces must appear somewhere in the text. For example, "a{b}" is true, while "a{b"
        // and a null URL are false.
        [Browsable(false)]
        public bool IsURLExpressionDefined => (URL != null) && URL.Contains("{") && URL.Contains("}");
        
        // Resolution runs on every read, and a null or whitespace result counts as not defined.
        [Browsable(false)]
        public bool IsHyperlinkDataColumnDefined => !string.IsNullOrWhiteSpace(StiHyperlinkProcessor.GetRealDataColumnFromHyperlink(Report, URL));
        #endregion

        #region IStiTitleElement
        // Serialized by reference and created at construction, so Title is non-null until it is
        // assigned or loaded otherwise.
        [StiSerializable(StiSerializationVisibility.Reference)]
        [StiOrder(490)]
        [StiCategory("Behavior")]
        [TypeConverter(typeof(Stimulsoft.Dashboard.Components.Design.StiTitleConverter))]
        public IStiTitle Title { get; set; } = new StiTitle();
        #endregion

        #region Constructor
        // Chains to the rectangle constructor with an empty rectangle, so both paths set up the
        // title and padding the same way.
        public DorlaRelContentElement() : this(RectangleD.Empty)
        {
        }

        public DorlaRelContentElement(RectangleD rect) : base(rect)
        {
            // The title text starts as the element's localized name but stays hidden until Visible
            // is turned on.
            Title.Text = LocalizedName;
            Title.Visible = false;
            Padding = new StiPadding(0);
        }
        #endregion
    }
    #endregion
}

namespace Stimulsoft.Dashboard.Components.TreeView
{
    #region StiKeyTreeViewMeter

    /// <summary>
    /// A dimension meter labelled with the localized "Key" text and tagged with the
    /// KeyTreeViewMeter ident. Each constructor passes its arguments straight to StiDimensionMeter.
    /// </summary>
    public class StiKeyTreeViewMeter : StiDimensionMeter, IStiValueMeter
    {
        #region Properties.override
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Key");

        /// <summary>
        /// The ident is fixed when the meter is created and cannot be changed afterward.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.KeyTreeViewMeter;
        #endregion

        #region Constructors
        public StiKeyTreeViewMeter()
        {
        }

        public StiKeyTreeViewMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiKeyTreeViewMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
    #endregion

    #region StiTreeItem

    /// <summary>
    /// A tree node pairing a key value with an optional meter and a list of child nodes. No
    /// constructor creates Items, so the list stays null until it is assigned.
    /// </summary>
    public class StiTreeItem
    {
        #region Properties
        public object Key { get; set; }
        public IStiMeter Meter { get; set; }
        public List<StiTreeItem> Items { get; set; }
        #endregion

        #region Methods.override
        /// <summary>
        /// Returns the key's text, or an empty string when the key is null.
        /// </summary>
        public override string ToString()
        {
            if (this.Key != null)
                return this.Key.ToString();

            return string.Empty;
        }
        #endregion

        #region Constructors
        public StiTreeItem()
        {
        }

        public StiTreeItem(object key)
        {
            this.Key = key;
        }

        /// <summary>
        /// Sets both the key and the meter that produced it, leaving Items unset.
        /// </summary>
        public StiTreeItem(object key, IStiMeter meter)
        {
            this.Key = key;
            this.Meter = meter;
        }
        #endregion
    }
    #endregion
}
