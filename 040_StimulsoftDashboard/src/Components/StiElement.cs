/*
 * Base class for dashboard elements. It hides the report-oriented parts of StiComponent (printing,
 * growing, bookmarks, hyperlinks, conditions, print and mouse events) from the property grid and
 * from serialization. In their place it adds dashboard appearance state (border, back color,
 * margin, padding) and a few alternate-layout values. The visible setters change their field only
 * when the value differs, then call InvokeRefreshControl, which reaches the report only under the
 * conditions checked there. JSON saving starts from the base component's object, strips the
 * inherited keys the element hides and writes its own keys; loading lets the base read first, then
 * picks up those same keys. Meter, data-name, font and format queries return empty lists here, and
 * nested pages and the default event return null, for derived elements to override.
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
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using System.Drawing.Design;

using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Units;

using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Panel;

namespace Stimulsoft.Dashboard.Components
{
    /// <summary>
    /// Base foe all dashboard elements.
    /// </summary>
    [StiToolbox(true)]
    [StiEngine(StiEngineVersion.All)]
    [StiServiceCategoryBitmap(typeof(StiComponent), "Stimulsoft.Dashboard.Images.Toolbox.StiElement.png")]
    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiElement.png")]
    [StiDataTransformationDesigner("Stimulsoft.Dashboard.Design.Designers.StiDataTransformationElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDataTopNDesigner("Stimulsoft.Dashboard.Design.Designers.StiDataTopNElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDataFiltersDesigner("Stimulsoft.Dashboard.Design.Designers.StiDataFiltersElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDataSortDesigner("Stimulsoft.Dashboard.Design.Designers.StiDataSortElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiElementInteractionDesigner("Stimulsoft.Dashboard.Design.Designers.StiElementInteractionDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public abstract class StiElement : StiComponent, IStiElement
    {
        #region Methods.Json
        /// <summary>
        /// Starts from the base component's JSON and removes the keys for members the element
        /// hides, so a saved element never carries them. It then adds the element's own appearance
        /// and alternate-layout values.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.RemoveProperty("UseParentStyles");
            jObject.RemoveProperty("MinSize");
            jObject.RemoveProperty("MaxSize");
            jObject.RemoveProperty("Interaction");
            jObject.RemoveProperty("PrintOn");
            jObject.RemoveProperty("GrowToHeight");
            jObject.RemoveProperty("ShiftMode");
            jObject.RemoveProperty("CanShrink");
            jObject.RemoveProperty("CanGrow");
            jObject.RemoveProperty("Printable");
            jObject.RemoveProperty("Bookmark");
            jObject.RemoveProperty("Hyperlink");
            jObject.RemoveProperty("Conditions");

            // Event handlers are stripped the same way; every removed event is one of those sealed
            // and hidden further down.
            jObject.RemoveProperty("GetBookmarkEvent");
            jObject.RemoveProperty("GetHyperlinkEvent");
            jObject.RemoveProperty("GetTagEvent");
            jObject.RemoveProperty("GetToolTipEvent");
            jObject.RemoveProperty("BeforePrintEvent");
            jObject.RemoveProperty("AfterPrintEvent");
            jObject.RemoveProperty("DoubleClickEvent");
            jObject.RemoveProperty("MouseEnterEvent");
            jObject.RemoveProperty("MouseLeaveEvent");
            jObject.RemoveProperty("GetDrillDownReportEvent");

            // The per-side numbers given for Margin and Padding (3 and 5) are the same values
            // their fields start with. Likewise Color.Transparent and true are the starting values
            // of BackColor and AltTitleVisible. A null Margin or Padding would throw here, since
            // their SaveToJsonObject is called directly.
            jObject.AddPropertyJObject("Margin", Margin.SaveToJsonObject(mode, 3, 3, 3, 3));
            jObject.AddPropertyJObject("Padding", Padding.SaveToJsonObject(mode, 5, 5, 5, 5));
            jObject.AddPropertyBorder("Border", Border);
            jObject.AddPropertyColor("BackColor", BackColor, Color.Transparent);

            jObject.AddPropertyRectangleD("AltClientRectangle", AltClientRectangle);
            jObject.AddPropertyBool("AltTitleVisible", AltTitleVisible, true);
            jObject.AddPropertyStringNullOrEmpty("AltParentKey", AltParentKey);

            return jObject;
        }

        /// <summary>
        /// The base loader reads the whole object first. This loop then matches only the keys the
        /// element itself writes, and any other property name falls through the switch untouched.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (JProperty jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    // Border and BackColor are assigned through their setters, so a loaded value
                    // that differs may raise InvokeRefreshControl.
                    case "Border":
                        this.Border = StiJsonReportObjectHelper.DeserializeSimpleBorder(jProp);
                        break;

                    case "BackColor":
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(jProp);
                        break;

                    // Margin and Padding are loaded into the existing instances rather than
                    // replaced, so their setters and refresh calls do not run. A null field, or a
                    // JSON value that is not an object (the cast fails), throws.
                    case "Margin":
                        Margin.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "Padding":
                        Padding.LoadFromJsonObject((JObject)jProp.Value);
                        break;

                    case "AltClientRectangle":
                        AltClientRectangle = StiJsonReportObjectHelper.DeserializeRectangleD(jProp);
                        break;

                    case "AltTitleVisible":
                        AltTitleVisible = StiJsonReportObjectHelper.DeserializeBool(jProp);
                        break;

                    case "AltParentKey":
                        AltParentKey = StiJsonReportObjectHelper.DeserializeString(jProp);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Unit conversion does nothing here: element coordinates stay as they are whatever the old
        /// and new units are.
        /// </summary>
        public override void Convert(StiUnit oldUnit, StiUnit newUnit, bool isReportSnapshot = false)
        {
        }

        /// <summary>
        /// Both meter queries build a new empty list on each call, so a caller can change the
        /// result without affecting the element; derived elements can override them.
        /// </summary>
        public virtual List<IStiMeter> FetchAllMeters()
        {
            return new List<IStiMeter>();
        }

        public virtual List<IStiMeter> GetMeters() 
        {
            return new List<IStiMeter>();
        }

        #region Properties
        /// <summary>
        /// Null when the element has no page or its page is not a dashboard.
        /// </summary>
        [Browsable(false)]
        public IStiDashboard Dashboard => this.Page as IStiDashboard;

        /// <summary>
        /// IsDefined and IsQuerable are both true at this level; they are virtual so derived
        /// elements can narrow them.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefined => true;

        [Browsable(false)]
        public virtual bool IsQuerable => true;

        /// <summary>
        /// StiAppParser.ParseBoolExpressionOrDefault gets the element, the property name "Enabled"
        /// and the stored Enabled value as the fallback, so an expression tied to Enabled can
        /// decide the result.
        /// </summary>
        [Browsable(false)]
        public override bool IsEnabled
        {
            get
            {
                return StiAppParser.ParseBoolExpressionOrDefault(this, "Enabled", this.Enabled);
            }
        }

        /// <summary>
        /// Falls back to 1 (no scaling) when the element has no page.
        /// </summary>
        [Browsable(false)]
        public double Zoom => this.Page?.Zoom ?? 1;
        #endregion

        #region Methods
        /// <summary>
        /// The group argument is ignored here; the call goes to the parameterless overload, which
        /// returns an empty list unless overridden.
        /// </summary>
        public virtual List<string> RetrieveUsedDataNames(string group)
        {
            return this.RetrieveUsedDataNames();
        }

        public virtual List<string> RetrieveUsedDataNames()
        {
            return new List<string>();
        }

        /// <summary>
        /// Null when the element is not attached to a report.
        /// </summary>
        public Base.IStiAppDictionary GetDictionary()
        {
            return this.Report?.Dictionary;
        }

        /// <summary>
        /// Hands the element, the requested names and the dictionary's data sources to
        /// StiDataSourcePicker.Fetch, which does the selection. With no report, the source list
        /// passed is null; the second argument is always null here.
        /// </summary>
        public IEnumerable<Base.IStiAppDataSource> GetDataSources(IEnumerable<string> dataNames)
        {
            return StiDataSourcePicker.Fetch(this, null, dataNames, this.GetDictionary()?.FetchDataSources());
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone(bool cloneProperties)
        {
            // After the base clone, Border, Margin and Padding are reassigned from their own Clone
            // calls, so the clone holds the objects those calls return rather than the original's
            // references. A null source leaves null. The `as` casts give null if Clone returns
            // another type.
            StiElement element = (StiElement)base.Clone(cloneProperties);

            element.Border = (StiSimpleBorder)this.Border?.Clone();
            element.Margin = this.Margin?.Clone() as StiMargin;
            element.Padding = this.Padding?.Clone() as StiPadding;

            return element;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Like BackColor, Margin, Padding and Enabled, the setter stores the value and raises a
        /// refresh only when the new value differs by !=; assigning the same value does nothing.
        /// </summary>
        [StiOrder(120)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Appearance")]
        [StiSerializable]
        [Description("Appearance and behavior of the component border.")]
        public virtual StiSimpleBorder Border
        {
            get
            {
                return this.border;
            }
            set
            {
                if (this.border != value)
                {
                    this.border = value;
                    this.InvokeRefreshControl(nameof(this.Border));
                }
            }
        }
        private StiSimpleBorder border = new StiSimpleBorder();

        /// <summary>
        /// Serialization is wanted when the border is null or not at its default, so a null border
        /// is still written out.
        /// </summary>
        private bool ShouldSerializeBorder()
        {
            return (this.Border == null) || (this.Border.IsDefault == false);
        }

        [TypeConverter(typeof(StiExpressionStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable]
        [StiOrder(110)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Appearance")]
        [DefaultValue(typeof(Color), "Transparent")]
        [StiExpressionAllowed]
        [Description("The background color of the component.")]
        public virtual Color BackColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                if (this.backColor != value)
                {
                    this.backColor = value;
                    this.InvokeRefreshControl(nameof(this.BackColor));
                }
            }
        }
        /// <summary>
        /// Transparent is the start value and agrees with the DefaultValue attribute and
        /// ShouldSerializeBackColor, so only a non-transparent color is serialized.
        /// </summary>
        private Color backColor = Color.Transparent;

        /// <summary>
        /// Unlike the private ShouldSerialize checks beside it, this one is protected virtual, so a
        /// derived element with another starting color can override the rule.
        /// </summary>
        protected virtual bool ShouldSerializeBackColor()
        {
            return this.BackColor != Color.Transparent;
        }

        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Behavior")]
        [StiSerializable]
        [Description("Specifies space between this component and another component's margin (Left, Top, Right, Bottom).")]
        [DefaultValue(typeof(StiMargin), "3,3,3,3")]
        public virtual StiMargin Margin
        {
            get
            {
                return this.margin;
            }
            set
            {
                if (this.margin != value)
                {
                    this.margin = value;
                    this.InvokeRefreshControl(nameof(this.Margin));
                }
            }
        }
        /// <summary>
        /// Created with 3, the same number the DefaultValue string and the JSON save use for each
        /// side; ShouldSerializeMargin mirrors the Border rule.
        /// </summary>
        private StiMargin margin = new StiMargin(3);

        private bool ShouldSerializeMargin()
        {
            return (this.Margin == null) || (this.Margin.IsDefault == false);
        }


        [StiOrder(300)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Behavior")]
        [StiSerializable]
        [Description("Specifies the interior spacing of the component (Left, Top, Right, Bottom).")]
        [DefaultValue(typeof(StiPadding), "5,5,5,5")]
        public virtual StiPadding Padding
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
                    this.InvokeRefreshControl(nameof(this.Padding));
                }
            }
        }
        /// <summary>
        /// Created with 5, matching the DefaultValue string "5,5,5,5" and the JSON save;
        /// ShouldSerializePadding follows the same null-or-not-default rule.
        /// </summary>
        private StiPadding padding = new StiPadding(5);

        private bool ShouldSerializePadding()
        {
            return (this.Padding == null) || (this.Padding.IsDefault == false);
        }

        /// <summary>
        /// A rectangle kept apart from Left/Top/Width/Height. It starts empty (0,0,0,0) and is
        /// serialized only when not empty.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(typeof(RectangleD), "0,0,0,0")]
        public RectangleD AltClientRectangle { get; set; }

        private bool ShouldSerializeAltClientRectangle()
        {
            return !this.AltClientRectangle.IsEmpty;
        }
        
        /// <summary>
        /// Starts true, the same value passed as the default on JSON save.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool AltTitleVisible { get; set; } = true;

        /// <summary>
        /// Starts null. On JSON save it goes through the helper for null-or-empty strings.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public string AltParentKey { get; set; }
        #endregion

        #region IStiElement
        /// <summary>
        /// Key reads and writes the component's Guid, so the two always hold the same value; the
        /// constructor fills it with a generated key.
        /// </summary>
        [Browsable(false)]
        public string Key
        {
            get
            {
                return this.Guid;
            }
            set
            {
                this.Guid = value;
            }
        }

        /// <summary>
        /// False until set, so no setter in this class forwards a refresh before it is turned on.
        /// </summary>
        [Browsable(false)]
        public bool AllowRefreshControl { get; set; }

        /// <summary>
        /// Forwards to the report only when refreshing is allowed, the element belongs to a report
        /// and that report is not exporting; otherwise the notification is dropped.
        /// </summary>
        public void InvokeRefreshControl(string propertyName)
        {
            if (this.AllowRefreshControl && this.Report != null && this.Report.IsExporting == false)
                this.Report.InvokeRefreshControl(this, propertyName);
        }
        #endregion

        #region IStiServiceCategory Override
        /// <summary>
        /// The category text comes from the localization table, so it follows the current UI
        /// language; LocalizedCategory reuses it.
        /// </summary>
        [Browsable(false)]
        public override string ServiceCategory => Loc.Get("Permissions", "ItemDashboards");
        #endregion

        #region StiComponent Override / Skips
        /// <summary>
        /// These overrides keep the base values but carry StiNonSerialized and Browsable(false),
        /// hiding the members from serialization and the property grid. UseParentStyles writes to
        /// the base only when the value changes.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public override bool UseParentStyles
        {
            get
            {
                return base.UseParentStyles;
            }
            set
            {
                if (base.UseParentStyles != value)
                    base.UseParentStyles = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override SizeD MinSize
        {
            get
            {
                return base.MinSize;
            }
            set
            {
                base.MinSize = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override SizeD MaxSize
        {
            get
            {
                return base.MaxSize;
            }
            set
            {
                base.MaxSize = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override StiInteraction Interaction
        {
            get
            {
                return base.Interaction;
            }
            set
            {
                base.Interaction = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override StiDockStyle DockStyle
        {
            get
            {
                return base.DockStyle;
            }
            set
            {
                base.DockStyle = value;
            }
        }
        #endregion

        #region Skips
        /// <summary>
        /// PrintOn, Anchor, Width, Height, ComponentStyle and Conditions pass straight through to
        /// the base and are only hidden. The sealed members among these skips also stop derived
        /// elements from overriding them.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public override StiPrintOnType PrintOn
        {
            get
            {
                return base.PrintOn;
            }
            set
            {
                base.PrintOn = value;
            }
        }

        /// <summary>
        /// The setter discards the value, so GrowToHeight always returns whatever the base holds,
        /// and as a sealed member no derived element can change that.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public sealed override bool GrowToHeight
        {
            get
            {
                return base.GrowToHeight;
            }
            set
            {
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override StiAnchorMode Anchor
        {
            get
            {
                return base.Anchor;
            }
            set
            {
                base.Anchor = value;
            }
        }

        /// <summary>
        /// Like GrowToHeight, the setter ignores assignments, so ShiftMode always reports the base
        /// value.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public sealed override StiShiftMode ShiftMode
        {
            get
            {
                return base.ShiftMode;
            }
            set
            {
            }
        }

        /// <summary>
        /// Left and Top are sealed but still pass through to the base, so positioning works as in
        /// StiComponent while staying hidden.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public sealed override double Left
        {
            get
            {
                return base.Left;
            }
            set
            {
                base.Left = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public sealed override double Top
        {
            get
            {
                return base.Top;
            }
            set
            {
                base.Top = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override double Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override double Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }


        [StiNonSerialized]
        [Browsable(false)]
        public override string ComponentStyle
        {
            get
            {
                return base.ComponentStyle;
            }
            set
            {
                base.ComponentStyle = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public sealed override bool CanShrink
        {
            get
            {
                return base.CanShrink;
            }
            set
            {
                base.CanShrink = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public sealed override bool CanGrow
        {
            get
            {
                return base.CanGrow;
            }
            set
            {
                base.CanGrow = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public sealed override bool Printable
        {
            get
            {
                return base.Printable;
            }
            set
            {
                base.Printable = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public sealed override StiBookmarkExpression Bookmark
        {
            get
            {
                return base.Bookmark;
            }
            set
            {
                base.Bookmark = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public sealed override StiHyperlinkExpression Hyperlink
        {
            get
            {
                return base.Hyperlink;
            }
            set
            {
                base.Hyperlink = value;
            }
        }

        [StiNonSerialized]
        [Browsable(false)]
        public override StiConditionsCollection Conditions
        {
            get
            {
                return base.Conditions;
            }
            set
            {
                base.Conditions = value;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Each event property is sealed, non-serialized and marked StiEventHide, and GetEvents
        /// below returns an empty collection, so the element offers no events of its own.
        /// </summary>
        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiGetPointerEvent GetPointerEvent
        {
            get
            {
                return base.GetPointerEvent;
            }
            set
            {
                base.GetPointerEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiGetBookmarkEvent GetBookmarkEvent
        {
            get
            {
                return base.GetBookmarkEvent;
            }
            set
            {
                base.GetBookmarkEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiGetHyperlinkEvent GetHyperlinkEvent
        {
            get
            {
                return base.GetHyperlinkEvent;
            }
            set
            {
                base.GetHyperlinkEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiGetTagEvent GetTagEvent
        {
            get
            {
                return base.GetTagEvent;
            }
            set
            {
                base.GetTagEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiGetToolTipEvent GetToolTipEvent
        {
            get
            {
                return base.GetToolTipEvent;
            }
            set
            {
                base.GetToolTipEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiBeforePrintEvent BeforePrintEvent
        {
            get
            {
                return base.BeforePrintEvent;
            }
            set
            {
                base.BeforePrintEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiAfterPrintEvent AfterPrintEvent
        {
            get
            {
                return base.AfterPrintEvent;
            }
            set
            {
                base.AfterPrintEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiDoubleClickEvent DoubleClickEvent
        {
            get
            {
                return base.DoubleClickEvent;
            }
            set
            {
                base.DoubleClickEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiMouseEnterEvent MouseEnterEvent
        {
            get
            {
                return base.MouseEnterEvent;
            }
            set
            {
                base.MouseEnterEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiMouseLeaveEvent MouseLeaveEvent
        {
            get
            {
                return base.MouseLeaveEvent;
            }
            set
            {
                base.MouseLeaveEvent = value;
            }
        }

        [StiNonSerialized]
        [StiEventHide]
        public sealed override StiGetDrillDownReportEvent GetDrillDownReportEvent
        {
            get
            {
                return base.GetDrillDownReportEvent;
            }
            set
            {
                base.GetDrillDownReportEvent = value;
            }
        }

        /// <summary>
        /// A new empty collection on every call.
        /// </summary>
        public override StiEventsCollection GetEvents()
        {
            return new StiEventsCollection();
        }
        #endregion

        #region Standart
        /// <summary>
        /// An element can sit only directly on a dashboard or inside a panel element; any other
        /// container, or null, gives false.
        /// </summary>
        public override bool CanContainIn(StiComponent component)
        {
            return (component is StiDashboard) || (component is StiPanelElement);
        }

        public override StiToolboxCategory ToolboxCategory
        {
            get
            {
                return StiToolboxCategory.Dashboards;
            }
        }

        /// <summary>
        /// Uses the localized ServiceCategory text.
        /// </summary>
        public override string LocalizedCategory
        {
            get
            {
                return this.ServiceCategory;
            }
        }

        /// <summary>
        /// Every element reports the localized name stored under "StiDashboard" unless a subclass
        /// overrides it.
        /// </summary>
        public override string LocalizedName
        {
            get
            {
                return Loc.Get("Components", "StiDashboard");
            }
        }

        /// <summary>
        /// New elements get a 280 by 280 area at the origin.
        /// </summary>
        [Browsable(false)]
        public override RectangleD DefaultClientRectangle
        {
            get
            {
                return new RectangleD(0, 0, 280, 280);
            }
        }

        /// <summary>
        /// Serialized and shown, unlike the hidden members; changing it raises a refresh, and
        /// IsEnabled uses the stored value as its fallback.
        /// </summary>
        [StiSerializable]
        [StiOrder(170)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (base.Enabled != value)
                {
                    base.Enabled = value;
                    this.InvokeRefreshControl(nameof(this.Enabled));
                }
            }
        }
        #endregion

        #region Methods.Get / Events
        /// <summary>
        /// Returns null rather than an empty list, so callers need a null check.
        /// </summary>
        public virtual List<StiPage> GetNestedPages()
        {
            return null;
        }

        /// <summary>
        /// No default event at this level; null is returned.
        /// </summary>
        public virtual StiEvent GetDefaultEvent()
        {
            return null;
        }

        /// <summary>
        /// Returns the fonts that the element draws with; elements add the fonts of their parts.
        /// </summary>
        public virtual List<StiFont> GetFonts()
        {
            return new List<StiFont>();
        }

        /// <summary>
        /// Returns the objects whose formats the element uses (the format services of its columns).
        /// </summary>
        internal virtual List<object> GetFormatObjects()
        {
            // A new empty list here; being internal, it can only be overridden inside this
            // assembly.
            return new List<object>();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Delegates to the rectangle constructor with RectangleD.Empty, so the element starts with
        /// an empty rectangle.
        /// </summary>
        public StiElement()
            : this(RectangleD.Empty)
        {
        }

        public StiElement(RectangleD rect) : base(rect)
        {
            // Each construction generates a new key, and because Key writes Guid, the component's
            // Guid is set here too.
            this.Key = StiKeyHelper.GenerateKey();
            this.PlaceOnToolbox = true;
        }
        #endregion
    }
}
