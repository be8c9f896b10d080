/*
 * Defines a dashboard panel that derives from the report panel and holds other dashboard elements.
 * It overrides many inherited report members (printing, growth, columns, interaction, events) so
 * they are hidden from the property grid and skipped by serialization. In their place it adds
 * dashboard appearance members: margin, padding, a simple border, back color, shadow, corner
 * radius, style and watermark. Several of these setters report changes through
 * InvokeRefreshControl, which reaches the report only when refresh is enabled, a report is
 * attached and no export is running. JSON saving removes the inherited report-only keys and writes
 * the panel's own values, and loading reads them back after the base has loaded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Services;
using System.Drawing.Design;

using Stimulsoft.Data.Engine;

using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Visualizers;

using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Surface;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Components.Panel
{
	/// <summary>
	/// The dashboard panel.
	/// </summary>
	[StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiPanel.png")]
	[StiServiceCategoryBitmap(typeof(StiComponent), "Stimulsoft.Dashboard.Images.Toolbox.StiElement.png")]
	
	[StiToolbox(true)]
	[StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiPanelElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
	[StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiPanelElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
	[StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiPanelElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
	[StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiPanelElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
	[StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiPanelElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
	public class StiPanelElement :
		StiPanel, 
        IStiPanel,
		IStiSimpleBorder,
		IStiSimpleShadow,
        IStiElement,
        IStiReportComponent,
        IStiAppComponent,
        IStiAppCell,
        IStiQueryObject,
        IStiRetrieval,
        IStiBackColor,
		IStiPanelElement,
        IStiPadding,
        IStiMargin,
        IStiAltProperties,
        IStiElementKey,
        IStiRefreshViewerElement,
        IStiRefreshAppControl,
        IStiDashboardWatermark
	{
		#region Methods
		// Starts from the base clone, then replaces each reference-typed appearance object with
		// its own Clone so the copy and the original do not share shadow, radius, margin, padding,
		// border or watermark instances. A null source value stays null in the copy. These
		// assignments go through the property setters, so they can raise a refresh on the clone.
		public override object Clone(bool cloneProperties)
		{
			// The base clone is cast back to this type so the panel-specific properties below can
			// be assigned on it.
			var dashboardPanel = base.Clone(cloneProperties) as StiPanelElement;

			dashboardPanel.Shadow = this.Shadow?.Clone() as StiSimpleShadow;
			dashboardPanel.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;
			dashboardPanel.Margin = this.Margin?.Clone() as StiMargin;
			dashboardPanel.Padding = this.Padding?.Clone() as StiPadding;
			dashboardPanel.Border = this.Border?.Clone() as StiSimpleBorder;
			dashboardPanel.DashboardWatermark = this.DashboardWatermark?.Clone() as StiAdvancedWatermark;

			return dashboardPanel;
		}

		// Lets the base class write its JSON first, then edits that object: keys that do not apply
		// to a dashboard panel are dropped, and the panel's own values are added.
		public override JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
			var jObject = base.SaveToJsonObject(mode);

			// These keys belong to members that this class overrides as hidden and non-serialized,
			// so they are removed from the base output. Border is removed here and written again
			// below in the simple-border form.
			jObject.RemoveProperty("Border");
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
            jObject.RemoveProperty("GetBookmarkEvent");
            jObject.RemoveProperty("GetHyperlinkEvent");
            jObject.RemoveProperty("GetTagEvent");
            jObject.RemoveProperty("GetToolTipEvent");
            jObject.RemoveProperty("BeforePrintEvent");
            jObject.RemoveProperty("AfterPrintEvent");
            jObject.RemoveProperty("ClickEvent");
            jObject.RemoveProperty("DoubleClickEvent");
            jObject.RemoveProperty("MouseEnterEvent");
            jObject.RemoveProperty("MouseLeaveEvent");
            jObject.RemoveProperty("GetDrillDownReportEvent");

			// Margin and padding are written with explicit default sides, 3 on every side for
			// margin and 0 for padding, matching the field initializers and the ShouldSerialize
			// checks. BackColor is written against Transparent, and AltTitleVisible against true.
			jObject.AddPropertyJObject("Margin", this.Margin.SaveToJsonObject(mode, 3, 3, 3, 3));
			jObject.AddPropertyJObject("Padding", this.Padding.SaveToJsonObject(mode, 0, 0, 0, 0));
			jObject.AddPropertyBorder("Border", this.Border);
			jObject.AddPropertyColor("BackColor", this.BackColor, Color.Transparent);
			jObject.AddPropertyRectangleD("AltClientRectangle", this.AltClientRectangle);
			jObject.AddPropertyBool("AltTitleVisible", this.AltTitleVisible, defaultValue: true);
            jObject.AddPropertyStringNullOrEmpty("AltParentKey", this.AltParentKey);
            jObject.AddPropertyCornerRadius("CornerRadius", this.CornerRadius);
			jObject.AddPropertyShadow("Shadow", this.Shadow);
			jObject.AddPropertyStringNullOrEmpty("Style", this.Style);
			jObject.AddPropertyStringNullOrEmpty("WatermarkStyle", this.WatermarkStyle);

			// The watermark is always written as a nested object built by its own
			// SaveToJsonObject.
			jObject.AddPropertyJObject("DashboardWatermark", this.DashboardWatermark.SaveToJsonObject(mode));

			return jObject;
		}

		// Reads base properties first, then goes through every JSON property in document order and
		// applies the ones it recognises. Unknown names fall through the switch and are ignored,
		// and a key that is absent leaves the current value unchanged.
		public override void LoadFromJsonObject(JObject jObject)
		{
			base.LoadFromJsonObject(jObject);

			foreach (var property in jObject.Properties())
			{
				switch(property.Name)
				{
					case "Border":
						// Border, BackColor, Shadow, CornerRadius, Style and the Alt properties
						// are assigned through their properties. Where the setter compares values,
						// a changed value can trigger InvokeRefreshControl.
						this.Border = StiJsonReportObjectHelper.DeserializeSimpleBorder(property);
						break;

					case "BackColor":
						this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
						break;

					case "Margin":
						// Margin, Padding and DashboardWatermark are loaded into the existing
						// instances rather than replaced. For these three the property setters,
						// and so refresh notifications, are not involved.
						this.Margin.LoadFromJsonObject((JObject)property.Value);
						break;

					case "Padding":
						this.Padding.LoadFromJsonObject((JObject)property.Value);
						break;

					case "AltClientRectangle":
						this.AltClientRectangle = StiJsonReportObjectHelper.DeserializeRectangleD(property);
						break;

					case "AltTitleVisible":
						this.AltTitleVisible = StiJsonReportObjectHelper.DeserializeBool(property);
						break;

					case "AltParentKey":
						this.AltParentKey = StiJsonReportObjectHelper.DeserializeString(property);
						break;

					case "Style":
						this.Style = StiJsonReportObjectHelper.DeserializeString(property);
						break;

					case "WatermarkStyle":
						this.WatermarkStyle = StiJsonReportObjectHelper.DeserializeString(property);
						break;

					case "Shadow":
						this.Shadow = StiJsonReportObjectHelper.DeserializeSimpleShadow(property);
						break;

					case "CornerRadius":
						this.CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(property);
						break;

					case "DashboardWatermark":
						this.DashboardWatermark.LoadFromJsonObject((JObject)property.Value);
						break;
				}
			}
		}

		// Gathers the panel's elements using the same nested and group rules as GetElements, then
		// flattens the meters each element reports into one list.
		public List<IStiMeter> GetMeters(bool nested = true, string group = null)
		{
            return GetElements(nested, group).SelectMany(c => c.GetMeters()).ToList();
		}

        // Returns the IStiElement children of the panel. With nested set, the list comes from
        // base.GetComponents(); otherwise it comes from the direct Components collection.
        public List<IStiElement> GetElements(bool nested = true, string group = null)
		{
			var components = (nested ? base.GetComponents() : Components).ToList()
				.Where(c => c is IStiElement)
				.Cast<IStiElement>();

            // With a group name, only elements whose GetGroup() equals that name are kept. For
            // example, group "A" keeps members of "A" and drops both ungrouped elements and
            // members of "B".
            if (group != null)
                return components.Where(c => c.GetGroup() == group).ToList();
            
            // Without a group, every non-group element is kept, and a group element is kept only
            // when its GetGroup() is null. Grouped members are therefore left out of the default
            // list.
            return components
			    .Where(c => !(c is IStiGroupElement) || c.GetGroup() == null)
			    .ToList();
		}

		// The panel itself has no meters, filters or nested pages. These methods return a new
		// empty list on each call, so callers can modify the result freely.
		public List<IStiMeter> FetchAllMeters()
		{
			return new List<IStiMeter>();
		}

		public List<IStiMeter> GetMeters()
		{
			return new List<IStiMeter>();
		}

		public List<StiDataFilterRule> GetFilterRules()
		{
			return new List<StiDataFilterRule>();
		}

		public List<StiPage> GetNestedPages()
		{
			return new List<StiPage>();
		}
		#endregion

        #region Properties
		// Null when the owning page is not a dashboard.
		[Browsable(false)]
        public IStiDashboard Dashboard => this.Page as IStiDashboard;

		[Browsable(false)]
		public virtual bool IsDefined => true;

        [Browsable(false)]
        public bool IsQuerable => false;

        // Evaluated through StiAppParser from the Enabled property instead of returning Enabled
        // directly.
        [Browsable(false)]
        public override bool IsEnabled => StiAppParser.ParseBoolExpressionOrDefault(this, "Enabled", this.Enabled, false);

		// Falls back to 1 when there is no report or no report info.
		[Browsable(false)]
        public double Zoom => this.Report?.Info?.Zoom ?? 1;
        #endregion

        #region IStiElement
        // Virtual and empty here, so a plain panel reports no data names for any group.
        public virtual List<string> RetrieveUsedDataNames(string group)
        {
            return new List<string>();
        }

        // Null when the panel is not attached to a report.
        public IStiAppDictionary GetDictionary()
        {
            return this.Report?.Dictionary;
        }

        public IEnumerable<IStiAppDataSource> GetDataSources(IEnumerable<string> dataNames)
        {
            // Passes the dictionary's data sources to the picker. When no dictionary is available,
            // that argument becomes null.
            return StiDataSourcePicker.Fetch(this, null, dataNames, this.GetDictionary()?.FetchDataSources());
		}
        #endregion

        #region IStiPadding, IStiMargin
        // Space around the panel. The setter only stores the value and raises a refresh when it
        // differs from the current margin.
        [StiSerializable]
        [StiOrder(280)]
        [Description("Specifies space between this component and another component's margin.")]
        [StiCategory("Behavior")]
        [StiPropertyLevel(StiLevel.Basic)]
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
                    this.InvokeRefreshControl(nameof(Margin));
                }
            }
        }
        // Starts at 3 on every side, the same value used as the JSON default and by
        // ShouldSerializeMargin.
        private StiMargin margin = new StiMargin(3);
        // True when any side differs from 3. For example, 3,3,3,5 is serialized, and 3,3,3,3 is
        // not.
        private bool ShouldSerializeMargin()
        {
            return (this.Margin.Left != 3) || (this.Margin.Right != 3) || (this.Margin.Top != 3) || (this.Margin.Bottom != 3);
        }

        // Interior spacing. The setter uses the same compare, store and refresh pattern as Margin.
        [StiSerializable]
        [StiOrder(300)]
        [Description("Specifies the interior spacing of the component.")]
        [StiCategory("Behavior")]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(typeof(StiPadding), "0,0,0,0")]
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
                    this.InvokeRefreshControl(nameof(Padding));
                }
            }
        }
        private StiPadding padding = new StiPadding(0);
        // Serialized only when the padding is not empty, which covers the initial value of 0 on
        // every side.
        private bool ShouldSerializePadding()
        {
            return !this.Padding.IsEmpty;
        }
        #endregion

        #region IStiSimpleBorder
        // Border of the panel. The setter raises a refresh only when a different value is
        // assigned.
        [StiCategory("Appearance")]
        [StiSerializable]
        [Description("The appearance and behavior of the component border.")]
        [StiOrder(120)]
        [StiPropertyLevel(StiLevel.Basic)]
        public StiSimpleBorder Border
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
                    this.InvokeRefreshControl(nameof(Border));
                }
            }
        }
        private StiSimpleBorder border = new StiSimpleBorder();
        // Serializes a null border as well as any border that is not in its default state.
        private bool ShouldSerializeBorder()
        {
            return (this.Border == null) || !this.Border.IsDefault;
        }
        #endregion

        #region IStiBackColor
        // Background color of the panel. Brush below maps onto this property, so assigning a brush
        // also lands here.
        [StiSerializable]
        [StiExpressionAllowed]
        [StiCategory("Appearance")]
        [Description("The background color of the component.")]
        [StiOrder(110)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiExpressionColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color BackColor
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
                    this.InvokeRefreshControl(nameof(BackColor));
                }
            }
        }
        private Color backColor = Color.Transparent;
        // System.Drawing.Color equality also compares how a color was created. A value built with
        // FromArgb that has the same ARGB as Transparent therefore still counts as different and
        // is serialized.
        private bool ShouldSerializeBackColor()
        {
            return this.BackColor != Color.Transparent;
        }
        #endregion

        #region IStiPanelElement
        // Stored without refresh notifications. Defaults to true, which is also the JSON default
        // used on save.
        [StiSerializable]
		[Browsable(false)]
		[DefaultValue(true)]
        public bool AltTitleVisible { get; set; } = true;

		// Stored without refresh. The JSON save writes it unconditionally through
		// AddPropertyRectangleD.
		[StiSerializable]
        [Browsable(false)]
		[DefaultValue(typeof(RectangleD), "0,0,0,0")]
		public RectangleD AltClientRectangle { get; set; }

		// Stored without refresh. It is written to JSON only when it is not null or empty.
		[StiSerializable]
        [Browsable(false)]
		public string AltParentKey { get; set; }
		#endregion

		#region IStiElementKey
        // Stores the element key in the component's Guid, so reading Key and reading Guid give the
        // same string. The constructor assigns a freshly generated key.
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
        #endregion

        #region IStiSimpleShadow
        // Shadow settings. The setter raises a refresh only when a different value is assigned.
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
                    this.InvokeRefreshControl(nameof(Shadow));
                }
            }
        }
        private StiSimpleShadow shadow = new StiSimpleShadow();
        // Serializes a null shadow as well as any shadow that is not at its defaults.
        private bool ShouldSerializeShadow()
        {
            return (this.Shadow == null) || !this.Shadow.IsDefault;
        }
        #endregion

        #region StiPanel
        // Overrides the base corner radius with a field kept by this class. The setter refreshes
        // only on change.
        [Description("Represents the value to which the corners are rounded.")]
        [StiSerializable]
        [Browsable(true)]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiCategory("Appearance")]
        [StiOrder(150)]
        public override StiCornerRadius CornerRadius 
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
                    this.InvokeRefreshControl(nameof(CornerRadius));
                }
            }
        }
        private StiCornerRadius cornerRadius = new StiCornerRadius();
        // Serializes a null radius as well as any radius that is not at its defaults.
        private bool ShouldSerializeCornerRadius()
        {
            return (this.CornerRadius == null) || !this.CornerRadius.IsDefault;
        }
        #endregion

        #region Refresh Control
        // Defaults to false, so appearance setters stay silent until a caller turns this on.
        [Browsable(false)]
        public bool AllowRefreshControl { get; set; }

        // Central notification used by the appearance setters. It passes this panel and the
        // changed property name to the report.
        public void InvokeRefreshControl(string propertyName)
		{
			// Skipped when refresh is not allowed, when there is no report, or while the report is
			// exporting.
			if (this.AllowRefreshControl && (this.Report != null) && !this.Report.IsExporting)
			{
				this.Report.InvokeRefreshControl(this, propertyName);
			}
		}
        #endregion

        #region IStiDashboardWatermark
        // Plain auto-property: replacing it raises no refresh. It starts as a new
        // StiAdvancedWatermark, and Clone copies it.
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public virtual StiAdvancedWatermark DashboardWatermark { get; set; } = new StiAdvancedWatermark();
        // Serializes a null watermark as well as any watermark that is not at its defaults.
        private bool ShouldSerializeDashboardWatermark()
        {
            return (this.DashboardWatermark == null) || !this.DashboardWatermark.IsDefault;
        }
        #endregion

        #region IStiAppCell
        // The owning report serves as the app. The result is null when the panel is detached.
        public IStiApp GetApp()
        {
            return this.Report;
        }
        #endregion

        #region IStiReportComponent
        // Shared key object under which every instance keeps its WatermarkStyle in the Properties
        // store.
        public static object PropertyWatermarkStyle = new object();

		// Name of the style used for the watermark. Unlike the other style and appearance setters,
		// this one raises no refresh.
		[StiSerializable]
		[StiOrder(365)]
		[StiCategory("Appearance")]
		[Description("The watermark style.")]
		[StiPropertyLevel(StiLevel.Basic)]
		[DefaultValue("")]
		[Editor("Stimulsoft.Report.Design.StiWatermarkStyleEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[TypeConverter(typeof(StiExpressionStyleConverter))]
		[StiExpressionAllowed]
		public virtual string WatermarkStyle
		{
			get
			{
			 	// Reads the stored value with string.Empty as the fallback, so an unset style
			 	// reads as an empty string.
			 	return this.Properties.Get(PropertyWatermarkStyle, string.Empty) as string;
			}
			set
			{
				// The value is stored before the lookup below, so it is kept even when no style of
				// that name exists.
				this.Properties.Set(PropertyWatermarkStyle, value, string.Empty);

				if ((this.Report != null) && (value != null))
				{
					// Looks up the style by name in the report. When the lookup yields null, the
					// null-conditional call skips applying it.
					var style = this.Report.Styles[value];

					style?.SetStyleToComponent(this);
				}
			}
		}

		public override int ToolboxPosition => 314;

		public override string LocalizedName => StiLocalization.Get("Components", "StiPanel");

		// A new panel without an explicit size gets a 300 by 300 rectangle.
		[Browsable(false)]
		public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 300, 300);

        public override string HelpUrl => StiHelpProvider.Dashboard.Panel;
        #endregion

        #region Hide
        // Each member in this region keeps the base behavior but is hidden from the property grid
        // and excluded from serialization. That is why SaveToJsonObject also strips the matching
        // keys.
        [Browsable(false)]
        [StiNonSerialized]
        public override bool CanBreak
        {
            get { return base.CanBreak; }
            set { base.CanBreak = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override bool RightToLeft
        {
            get { return base.RightToLeft; }
            set { base.RightToLeft = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override double ColumnGaps
        {
            get { return base.ColumnGaps; }
            set { base.ColumnGaps = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override double ColumnWidth
        {
            get { return base.ColumnWidth; }
            set { base.ColumnWidth = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override int Columns
        {
            get { return base.Columns; }
            set { base.Columns = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override sealed bool GapAfterLastColumn
        {
            get { return base.GapAfterLastColumn; }
            set { base.GapAfterLastColumn = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override bool Printable
        {
            get { return base.Printable; }
            set { base.Printable = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override bool UseParentStyles
        {
            get { return base.UseParentStyles; }
            set
            {
                // Writes to the base only when the value actually changes.
                if (base.UseParentStyles != value)
                    base.UseParentStyles = value;
            }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override SizeD MinSize
        {
            get { return base.MinSize; }
            set { base.MinSize = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override SizeD MaxSize
        {
            get { return base.MaxSize; }
            set { base.MaxSize = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override StiInteraction Interaction
        {
            get { return base.Interaction; }
            set { base.Interaction = value; }
        }

        // Bridges the inherited brush API onto BackColor. The getter builds a new solid brush from
        // the current color on every read.
        [Browsable(false)]
        [StiNonSerialized]
        public override StiBrush Brush
        {
            get { return new StiSolidBrush(this.BackColor); }
            // A brush is reduced to a single color through StiBrush.ToColor, so whatever ToColor
            // returns for that brush becomes BackColor.
            set { this.BackColor = StiBrush.ToColor(value); }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override StiDockStyle DockStyle
        {
            get { return base.DockStyle; }
            set { base.DockStyle = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override StiPrintOnType PrintOn
        {
            get { return base.PrintOn; }
            set { base.PrintOn = value; }
        }

        // The setter discards every value, so GrowToHeight always reads the base value. The
        // override is sealed, so subclasses cannot change this.
        [Browsable(false)]
        [StiNonSerialized]
        public override sealed bool GrowToHeight
        {
            get { return base.GrowToHeight; }
            set { }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override StiAnchorMode Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; }
        }

        // The setter ignores assignments, so ShiftMode always reports the base value. The override
        // is sealed as well.
        [Browsable(false)]
        [StiNonSerialized]
        public override sealed StiShiftMode ShiftMode
        {
            get { return base.ShiftMode; }
            set { }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override sealed double Left
        {
            get { return base.Left; }
            set { base.Left = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override sealed double Top
        {
            get { return base.Top; }
            set { base.Top = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override double Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override double Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override string ComponentStyle
        {
            get { return base.ComponentStyle; }
            set { base.ComponentStyle = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public sealed override bool CanShrink
        {
            get { return base.CanShrink; }
            set { base.CanShrink = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public sealed override bool CanGrow
        {
            get { return base.CanGrow; }
            set { base.CanGrow = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override sealed StiBookmarkExpression Bookmark
        {
            get { return base.Bookmark; }
            set { base.Bookmark = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override sealed StiHyperlinkExpression Hyperlink
        {
            get { return base.Hyperlink; }
            set { base.Hyperlink = value; }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override sealed StiConditionsCollection Conditions
        {
            get { return base.Conditions; }
            set { base.Conditions = value; }
        }

        // Inherited events stay functional but are hidden from the event list and not serialized.
        // The overrides are sealed.
        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiGetPointerEvent GetPointerEvent
        {
            get { return base.GetPointerEvent; }
            set { base.GetPointerEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiGetBookmarkEvent GetBookmarkEvent
        {
            get { return base.GetBookmarkEvent; }
            set { base.GetBookmarkEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiGetHyperlinkEvent GetHyperlinkEvent
        {
            get { return base.GetHyperlinkEvent; }
            set { base.GetHyperlinkEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiGetTagEvent GetTagEvent
        {
            get { return base.GetTagEvent; }
            set { base.GetTagEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiGetToolTipEvent GetToolTipEvent
        {
            get { return base.GetToolTipEvent; }
            set { base.GetToolTipEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiBeforePrintEvent BeforePrintEvent
        {
            get { return base.BeforePrintEvent; }
            set { base.BeforePrintEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiAfterPrintEvent AfterPrintEvent
        {
            get { return base.AfterPrintEvent; }
            set { base.AfterPrintEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiGetDrillDownReportEvent GetDrillDownReportEvent
        {
            get { return base.GetDrillDownReportEvent; }
            set { base.GetDrillDownReportEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiClickEvent ClickEvent
        {
            get { return base.ClickEvent; }
            set { base.ClickEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiDoubleClickEvent DoubleClickEvent
        {
            get { return base.DoubleClickEvent; }
            set { base.DoubleClickEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiMouseEnterEvent MouseEnterEvent
        {
            get { return base.MouseEnterEvent; }
            set { base.MouseEnterEvent = value; }
        }

        [StiEventHide]
        [StiNonSerialized]
        public override sealed StiMouseLeaveEvent MouseLeaveEvent
        {
            get { return base.MouseLeaveEvent; }
            set { base.MouseLeaveEvent = value; }
        }
        #endregion

		#region IStiToolbox
        // Uses a localized string for the category. LocalizedCategory below returns the same
        // value.
        [Browsable(false)]
        public override string ServiceCategory => Loc.Get("Permissions", "ItemDashboards");

        public override string LocalizedCategory => this.ServiceCategory;

		public override StiToolboxCategory ToolboxCategory
		{
			get
			{
				return StiToolboxCategory.Dashboard;
			}
		}

		// The panel can be placed only inside a StiDashboard. Any other container is refused.
		public override bool CanContainIn(StiComponent component)
		{
			return component is StiDashboard;
		}
		#endregion

		#region Properties
		// Maps directly onto ComponentStyle. It raises a refresh only when the name changes.
		[StiSerializable]
		[Description("Gets or sets a style of a component.")]
		[StiOrder(280)]
		[StiCategory("Appearance")]
		[StiPropertyLevel(StiLevel.Basic)]
		[DefaultValue("")]
		[Editor("Stimulsoft.Report.Design.StiStyleEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[TypeConverter(typeof(StiExpressionStyleConverter))]
		[StiWpfEditor(StiWpfEditorType.StyleEditor)]
		[RefreshProperties(RefreshProperties.All)]
		[StiExpressionAllowed]
		public string Style
		{
			get
			{
				return this.ComponentStyle;
			}
			set
			{
			    if (this.ComponentStyle != value)
			    {
			    	this.ComponentStyle = value;
                    this.InvokeRefreshControl(nameof(Style));
			    }
			}
		}

		// Edited in the designer but not serialized. The getter builds a new default StiWatermark
		// on every read, and the setter ignores its value, so nothing set here is kept.
		[Editor("Stimulsoft.Dashboard.Design.Components.StiWatermarkEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[StiCategory("Appearance")]
		[Description("The watermark used for the component.")]
		[StiOrder(360)]
		[StiPropertyLevel(StiLevel.Basic | StiLevel.Standard)]
		[StiNonSerialized]
		public StiWatermark Watermark
		{
			get
			{
				return new StiWatermark();
			}
			set {}
		}

		// Uses the same condition as ShouldSerializeDashboardWatermark, so it depends on
		// DashboardWatermark rather than on the value this property returns.
		private bool ShouldSerializeWatermark()
		{
			return (this.DashboardWatermark == null) || !this.DashboardWatermark.IsDefault;
		}
		#endregion

		/// <summary>
		/// Creates a new component of the StiPanelElement type.
		/// </summary>
		public StiPanelElement() : this(RectangleD.Empty)
		{
		}

		/// <summary>
		/// Creates a new component of the StiPanelElement type.
		/// </summary>
		public StiPanelElement(RectangleD rect) : base(rect)
		{
			// Every panel made through either constructor gets a newly generated key. The
			// parameterless constructor delegates here with RectangleD.Empty.
			this.Key = StiKeyHelper.GenerateKey();
			// This goes through the Brush override, which sets BackColor from StiBrush.ToColor of
			// an empty brush.
			this.Brush = new StiEmptyBrush();
			this.PlaceOnToolbox = true;
		}
	}
}
