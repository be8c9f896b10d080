using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using Stimulsoft.Dashboard.Components.ListBox.Design;
using System.Drawing.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.ListBox
{
    [StiServiceBitmap(typeof(Stimulsoft.Dashboard.Components.StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiListBox.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiListBoxElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
	[StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiListBoxElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
	[StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiListBoxElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiListBoxElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiListBoxElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiListBoxElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiListBoxElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiContextTool(typeof(IStiComponentDesigner))]
	public class StiListBoxElement : StiElement, IStiListBoxElement,
        IStiDashboardElementStyle, IStiUserFilters, IStiFilterElement, IStiConvertibleElement,
        IStiFont, IStiForeColor, IStiTextFormat, IStiDataTransformationElement, IStiGroupElement,
        IStiDataFilters, IStiSimpleShadow, IStiCornerRadius, IStiElementInteraction
	{
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // The Add...IfNotNull, NullOrEmpty and default-valued Add helpers skip values equal to
            // their default. LoadFromJsonObject must therefore keep the same defaults for any
            // property that can be absent.
            jObject.AddPropertyStringIfNotNull(nameof(ParentKey), this.ParentKey);
            jObject.AddPropertyStringIfNotNull(nameof(InitialValue), this.InitialValue);

            // Data Transformation

            jObject.AddPropertyJObject(nameof(TransformActions), StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformActions, mode));

            jObject.AddPropertyJObject(nameof(TransformFilters), StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformFilters, mode));

            jObject.AddPropertyJObject(nameof(TransformSorts), StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformSorts, mode));

            jObject.AddPropertyJObject(nameof(DataFilters), StiJsonReportObjectHelper.Serialize.JObjectCollection(DataFilters, mode));

            // Behavior

            jObject.AddPropertyColor(nameof(ForeColor), this.ForeColor, Color.Transparent);
            
            jObject.AddPropertyFontArial8(nameof(Font), this.Font);

            jObject.AddPropertyEnum(nameof(Orientation), Orientation, StiItemOrientation.Vertical);
            jObject.AddPropertyEnum(nameof(SelectionType), SelectionType, StiListBoxSelectionType.Single);

            jObject.AddPropertyBool(nameof(ShowAllValue), this.ShowAllValue, false);
            jObject.AddPropertyBool(nameof(ShowBlanks), this.ShowBlanks, false);

            jObject.AddPropertyEnum(nameof(SelectionMode), SelectionMode, StiItemSelectionMode.Single);

            jObject.AddPropertyInt(nameof(MaxSelectedItems), MaxSelectedItems, 0);

            // Only a filter interaction is written. Any other interaction type is dropped on save,
            // and on load it would come back as null from the cast.
            if (DashboardInteraction is StiFilterDashboardInteraction interaction)
                jObject.AddPropertyJObject(nameof(DashboardInteraction), interaction.SaveToJsonObject(mode));

            if (NameMeter != null)
                jObject.AddPropertyJObject(nameof(NameMeter), NameMeter.SaveToJsonObject(mode));

            if (KeyMeter != null)
                jObject.AddPropertyJObject(nameof(KeyMeter), KeyMeter.SaveToJsonObject(mode));

            jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Auto);
            jObject.AddPropertyEnum(nameof(InclusionMode), this.InclusionMode, StiFilterInclusionMode.Filtered);

            jObject.AddPropertyStringNullOrEmpty(nameof(Group), Group);
            jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);

            jObject.AddPropertyCornerRadius(nameof(CornerRadius), this.CornerRadius);

            jObject.AddPropertyShadow(nameof(Shadow), Shadow);

            // The general format is the default (see ShouldSerializeTextFormat), so it is not
            // stored. On load, a missing TextFormat leaves the initializer's
            // StiGeneralFormatService in place.
            if (!(TextFormat is StiGeneralFormatService) && TextFormat != null)
                jObject.AddPropertyJObject(nameof(TextFormat), TextFormat.SaveToJsonObject(mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
		{

            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(DashboardInteraction):
                        // A stored interaction that is not a StiFilterDashboardInteraction is set
                        // to null by the cast rather than kept.
                        this.DashboardInteraction = StiDashboardInteractionLoader.LoadInteractionFromJsonObject(property.Value as JObject) as StiFilterDashboardInteraction;
                        break;

                    case nameof(ParentKey):
                        this.ParentKey = property.DeserializeString();
                        break;

                    case nameof(Orientation):
                        this.Orientation = property.DeserializeEnum<StiItemOrientation>();
                        break;

                    case nameof(SelectionType):
                        this.SelectionType = property.DeserializeEnum<StiListBoxSelectionType>();
                        break;

					case nameof(InitialValue):
						this.InitialValue = property.DeserializeString();
						break;

					#region Data Transformation

					case nameof(TransformActions):
						// Rules are appended, not replaced, so loading into an element that
						// already holds transform actions keeps the old ones and adds the stored
						// ones. A property whose value is not an object fails here with a null
						// reference.
						this.TransformActions.AddRange((property.Value as JObject).Properties().Select(p => StiDataActionRule.LoadFromJson(p.Value as JObject)));
						break;

					case nameof(TransformFilters):
						this.TransformFilters.AddRange((property.Value as JObject).Properties().Select(p => StiDataFilterRule.LoadFromJson(p.Value as JObject)));
						break;

					case nameof(TransformSorts):
						this.TransformSorts.AddRange((property.Value as JObject).Properties().Select(p => StiDataSortRule.LoadFromJson(p.Value as JObject)));
						break;

					case nameof(DataFilters):
						// Same append behaviour as the transform collections; existing data
						// filters are kept.
						this.DataFilters.AddRange((property.Value as JObject).Properties().Select(p => StiDataFilterRule.LoadFromJson(p.Value as JObject)));
						break;

					#endregion

					#region Behavior

					case nameof(ForeColor):
						this.ForeColor = property.DeserializeColor();
						break;

					case nameof(Font):
						this.Font = property.DeserializeFont(this.Font);
						break;

					case nameof(ShowAllValue):
						this.ShowAllValue = property.DeserializeBool();
						break;

                    case nameof(ShowBlanks):
                        this.ShowBlanks = property.DeserializeBool();
                        break;

                    case nameof(SelectionMode):
						this.SelectionMode = property.DeserializeEnum<StiItemSelectionMode>();
						break;

                    case nameof(MaxSelectedItems):
                        this.MaxSelectedItems = property.DeserializeInt();
                        break;

                    case nameof(NameMeter):
                        // The cast yields null if the stored meter has another type, which leaves
                        // the element without a name meter.
                        this.NameMeter = StiMeterLoader.LoadFromJson(property.Value as JObject) as StiNameListBoxMeter;
                        break;

                    case nameof(KeyMeter):
                        this.KeyMeter = StiMeterLoader.LoadFromJson(property.Value as JObject) as StiKeyListBoxMeter;
                        break;

                    case nameof(Style):
                        this.Style = property.DeserializeEnum<StiElementStyleIdent>();
						break;

                    case nameof(Group):
                        this.Group = property.DeserializeString();
                        break;

                    case nameof(InclusionMode):
						this.InclusionMode = property.DeserializeEnum<StiFilterInclusionMode>();
						break;

					case nameof(CustomStyleName):
						this.CustomStyleName = property.DeserializeString();
						break;

					case nameof(TextFormat):
						this.TextFormat = StiFormatService.CreateFromJsonObject(property.Value as JObject);
						break;

					case nameof(Shadow):
						this.Shadow = property.DeserializeSimpleShadow();
						break;

					case nameof(CornerRadius):
						this.CornerRadius = property.DeserializeCornerRadius();
						break;

					#endregion
				}
			}

        }
        #endregion

        #region ICloneable
        // Deep-copies meters, rule lists and style objects so that edits to the clone do not reach
        // this element's collections or objects.
        public override object Clone(bool cloneProperties)
        {
            var element = base.Clone(cloneProperties) as StiListBoxElement;

            element.NameMeter = this.NameMeter?.Clone() as StiNameListBoxMeter;
            element.KeyMeter = this.KeyMeter?.Clone() as StiKeyListBoxMeter;

            // UserFilters and the rule lists are assumed non-null here; a null list throws.
            element.UserFilters = this.UserFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            element.TransformActions = this.TransformActions.Select(c => c.Clone() as StiDataActionRule).ToList();
            element.TransformFilters = this.TransformFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            element.TransformSorts = this.TransformSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            element.DataFilters = this.DataFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();

            element.DashboardInteraction = (this.DashboardInteraction as ICloneable)?.Clone() as StiDashboardInteraction;
            // TextFormat is dereferenced without a null check, unlike Shadow and CornerRadius.
            element.TextFormat = this.TextFormat.Clone() as StiFormatService;
            element.Shadow = (StiSimpleShadow)this.Shadow?.Clone();
            element.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;

            return element;
        }
        #endregion

        #region IStiFilterElement
        string IStiFilterElement.GetParentKey()
        {
            return this.ParentKey;
        }

        void IStiFilterElement.SetParentKey(string key)
        {
            this.ParentKey = key;
        }

        void IStiFilterElement.ApplyDefaultFilters()
        {
            // A null result means there are no defaults to apply, so the current user filters are
            // kept instead of being cleared.
            var filters = StiListBoxHelper.FetchDefaultUserFilters(this);
            if (filters == null) return;

            this.UserFilters = filters;
        }
        #endregion

        #region IStiUsersFilters

        [StiSerializable(StiSerializationVisibility.Content)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> UserFilters
        {
            get
            {
                return userFilters;
            }
            set
            {
                // The comparison is by reference: assigning a different list with the same rules
                // still raises a refresh.
                if (userFilters != value)
                {
                    userFilters = value;
                    InvokeRefreshControl(nameof(UserFilters));
                }
            }
        }
        #endregion

        #region IStiDataTransformationElement
        private bool ShouldSerializeDataTransformation()
        {
            // A null collection also counts as non-default, so that state gets serialized rather
            // than silently dropped.
            return TransformActions == null || TransformActions.Any() ||
                TransformFilters == null || TransformFilters.Any() ||
                TransformSorts == null || TransformSorts.Any();
        }
        #endregion

        #region IStiDataFilters
        public bool IsDefaultDataTransformation()
		{
			return !ShouldSerializeDataTransformation();
		}

		[StiSerializable(StiSerializationVisibility.Content)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> DataFilters
        {
            get
            {
                return dataFilters;
            }
            set
            {
                if (dataFilters != value)
                {
                    dataFilters = value;
                    InvokeRefreshControl(nameof(DataFilters));
                }
            }
        }
        #endregion

        #region IStiDashboardElementStyle
        [DefaultValue(StiElementStyleIdent.Auto)]
        [StiSerializable]
        [Description("Specifies the visual style used to draw this component.")]
        [StiCategory("Appearance")]
        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiElementStyleConverter))]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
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
                    // Leaving the Custom style clears the custom name, so the two properties
                    // cannot disagree.
                    if (value != StiElementStyleIdent.Custom) CustomStyleName = string.Empty;

                    InvokeRefreshControl(nameof(Style));
                }
            }
        }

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
                    // Writes the field directly, not the Style property, so this does not run the
                    // Style setter, which would clear the name just set. A blank or whitespace
                    // name leaves the style unchanged.
                    if (!string.IsNullOrWhiteSpace(value)) style = StiElementStyleIdent.Custom;
                    InvokeRefreshControl(nameof(CustomStyleName));
                }
            }
        }
        #endregion

        #region IStiFont
        [StiSerializable]
        [Description("The font used to display text in the component.")]
        [StiCategory("Appearance")]
		[StiOrder(180)]
		[TypeConverter(typeof(StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public System.Drawing.Font Font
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

        private bool ShouldSerializeFont()
        {
            // Arial 8 Regular matches the field initializer, so only a font that differs from it
            // needs saving.
            return Font == null || Font.Name != "Arial" || Font.SizeInPoints != 8f || Font.Style != FontStyle.Regular;
        }
        #endregion

        #region IStiForeColor
        [StiSerializable]
        [Description("The foreground color of this component, which is used to display text.")]
        [StiCategory("Appearance")]
		[StiOrder(210)]
		[TypeConverter(typeof(StiExpressionStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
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
                    InvokeRefreshControl(nameof(ForeColor));
                }
            }
        }

        private bool ShouldSerializeForeColor()
        {
            return ForeColor != Color.Transparent;
        }
        #endregion

        #region IStiConvertibleElement
        public override List<IStiMeter> FetchAllMeters()
        {
            return GetMeters();
        }

        // The key meter follows the name meter in the list; an element with neither meter returns
        // an empty list, not null.
        public override List<IStiMeter> GetMeters()
        {
            var meters = new List<IStiMeter>();

            if (NameMeter != null) meters.Add(NameMeter);
            if (KeyMeter != null) meters.Add(KeyMeter);

            return meters;
        }
        #endregion

        #region DataSource
        public override List<string> RetrieveUsedDataNames()
        {
            return StiUsedDataHelper.GetMany(this.NameMeter, this.KeyMeter);
        }

        public List<StiDataFilterRule> GetIdentityFilters()
        {
            // This gives one equality filter on this element's key column, tagged with the element
            // key so the filter can be traced back to it.
            return new StiDataFilterRule()
            {
                Condition = StiDataFilterCondition.EqualTo,
                ElementKey = Key,
                Path = StiListBoxHelper.GetKeyMeterExpression(this),

            }.ToList();
        }
        #endregion

        #region IStiElementWithMeters
        [Browsable(false)]
        public override bool IsDefined
        {
            get
            {
                return NameMeter != null || KeyMeter != null;
            }
        }
        #endregion

        #region IStiListBoxElement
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

        /// <summary>
        /// The key, label and index of the item under the mouse in the viewer (-1: none), for the element's expressions.
        /// </summary>
        [Browsable(false)]
        public string TrackingKey { get; set; }

        [Browsable(false)]
        public string TrackingLabel { get; set; }

        [Browsable(false)]
        public int TrackingIndex { get; set; } = -1;

        [StiSerializable]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool ShowAllValue { get; set; }

        [StiSerializable]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool ShowBlanks { get; set; }

        [StiSerializable]
        [DefaultValue(StiItemSelectionMode.Single)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Browsable(false)]
        public StiItemSelectionMode SelectionMode { get; set; }

        public void AddKeyMeter(IStiAppDataCell cell)
        {
            this.KeyMeter = cell != null ? StiMeterHelper.ListBox.GetKey(cell) : null;
        }

        public void AddKeyMeter(IStiMeter meter)
        {
            this.KeyMeter = meter != null ? StiMeterHelper.ListBox.GetKey(meter as StiMeter) : null;
        }

        public IStiMeter GetKeyMeter()
        {
            return this.KeyMeter;
        }

        public void RemoveKeyMeter()
        {
            this.KeyMeter = null;
        }

        public void CreateNewKeyMeter()
        {
            this.KeyMeter = new StiKeyListBoxMeter();
        }

        public void AddNameMeter(IStiAppDataCell cell)
        {
            this.NameMeter = cell != null ? StiMeterHelper.ListBox.GetName(cell) : null;
        }

        public void AddNameMeter(IStiMeter meter)
        {
            this.NameMeter = meter != null ? StiMeterHelper.ListBox.GetName(meter as StiMeter) : null;
        }

        public IStiMeter GetNameMeter()
        {
            return this.NameMeter;
        }

        public void RemoveNameMeter()
        {
            this.NameMeter = null;
        }

        public void CreateNewNameMeter()
        {
            this.NameMeter = new StiNameListBoxMeter();
        }

        // The order of filling is key first, then name. Once both exist, further cells replace
        // only the key meter.
        public void CreateNextMeter(IStiAppDataCell cell)
        {
            if (this.KeyMeter == null)
            {
                this.KeyMeter = StiMeterHelper.ListBox.GetKey(cell);
                return;
            }
            else if (this.NameMeter == null)
            {
                this.NameMeter = StiMeterHelper.ListBox.GetName(cell);
                return;
            }
            else
            {
                this.KeyMeter = StiMeterHelper.ListBox.GetKey(cell);
                return;
            }
        }
        #endregion

        #region IStiConvertibleElement
        // The key prefers a value meter, then falls back to a measure. The name prefers a value
        // meter, then falls back to a dimension. One value meter can therefore feed both.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();

            var meter = (meters?.FirstOrDefault(m => m is IStiValueMeter) ?? meters?.FirstOrDefault(m => m is IStiMeasureMeter)) as StiMeter;
            if (meter != null)
            {
                this.KeyMeter = this.KeyMeter ?? new StiKeyListBoxMeter();
                // The settings are copied by a Template-mode JSON round trip. This reuses an
                // existing meter object, so its identity survives the conversion.
                this.KeyMeter.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Template));
            }

            meter = (meters?.FirstOrDefault(m => m is IStiValueMeter) ?? meters?.FirstOrDefault(m => m is IStiDimensionMeter)) as StiMeter;
            if (meter != null)
            {
                this.NameMeter = this.NameMeter ?? new StiNameListBoxMeter();
                this.NameMeter.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Template));
            }

            // A converted element always ends with an interaction, matching what the constructor
            // sets.
            if (this.DashboardInteraction == null) this.DashboardInteraction = new StiFilterDashboardInteraction();
        }
        #endregion

        #region TextFormat

        [StiSerializable(StiSerializationVisibility.Reference, StiSerializeTypes.SerializeToSaveLoadReport | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveReportJson | StiSerializeTypes.SerializeToClipboard)]
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.TextFormat)]
        [StiOrder(480)]
        [StiCategory(category: "Behavior")]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();

        private bool ShouldSerializeTextFormat()
        {
            return !(TextFormat is StiGeneralFormatService);
        }
        #endregion

        #region IStiFontIterator
        public override List<StiFont> GetFonts()
		{
			var fonts = base.GetFonts();
			fonts.Add(new StiFont(Font));

			// Distinct removes the duplicate when the base list already holds this font.
			return fonts.Distinct().ToList();
		}
		#endregion

		#region IStiSimpleShadow
		[StiSerializable]
		[Description("Shadow settings of the component.")]
		[StiCategory("Appearance")]
		[StiOrder(269)]
		[StiPropertyLevel(StiLevel.Standard)]
		public StiSimpleShadow Shadow
		{
			get
			{
				return shadow;
			}
			set
			{
				if (shadow != value)
				{
					shadow = value;
					InvokeRefreshControl(nameof(Shadow));
				}
			}
		}

		private bool ShouldSerializeShadow()
		{
			return Shadow == null || !Shadow.IsDefault;
		}
		#endregion

		#region IStiCornerRadius
		[StiSerializable]
		[Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
		[StiCategory("Appearance")]
		[StiOrder(150)]
		[StiPropertyLevel(StiLevel.Standard)]
		public StiCornerRadius CornerRadius
		{
			get
			{
				return cornerRadius;
			}
			set
			{
				if (cornerRadius != value)
				{
					cornerRadius = value;
					InvokeRefreshControl(nameof(CornerRadius));
				}
			}
		}

		private bool ShouldSerializeCornerRadius()
		{
			return CornerRadius == null || !CornerRadius.IsDefault;
		}
		#endregion

		#region IStiElementInteraction
		#region IStiDashboardElementInteraction

		[StiSerializable(StiSerializationVisibility.Reference)]
		[TypeConverter(typeof(StiDashboardInteractionConverter))]
		[Browsable(false)]
		public virtual IStiDashboardInteraction DashboardInteraction { get; set; }

		private bool ShouldSerializeDashboardInteraction()
		{
			return DashboardInteraction == null || !DashboardInteraction.IsDefault;
		}

		#endregion
		#endregion

		#region IStiItem

		public override int ToolboxPosition => 316;

        public override string LocalizedName
		{
			get
			{
				return StiLocalization.Get("Components", "StiListBox");
			}
		}

		[Browsable(false)]
		public override RectangleD DefaultClientRectangle
		{
			get
			{
				return new RectangleD(0, 0, 200, 200);
			}
		}

        #endregion

        #region IStiElement.override
        public override string HelpUrl => StiHelpProvider.Dashboard.DataFilteringListBox;

        [StiNonSerialized]
        [StiEventHide]
        public override StiClickEvent ClickEvent { get => base.ClickEvent; set => base.ClickEvent = value; }

        #endregion

        #region ListBox

        [DefaultValue(0)]
        [StiSerializable]
        [Description("Limits the maximum number of items that can be selected. Set to 0 for unlimited selection.")]
        [StiCategory("ListBox")]
        [StiOrder(105)]
        [StiPropertyLevel(StiLevel.Standard)]
        public int MaxSelectedItems
        {
            get { return maxSelectedItems; }
            // Negative values are ignored and the previous limit is kept; 0 means no limit.
            set { if(value >= 0) maxSelectedItems = value; }
        }

        [DefaultValue(StiItemOrientation.Vertical)]
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiCategory("ListBox")]
        [Description("The direction in which the items of the list are laid out.")]
        [StiOrder(106)]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiItemOrientation Orientation { get; set; } = StiItemOrientation.Vertical;

        [DefaultValue(StiListBoxSelectionType.Single)]
        [StiSerializable]
        [TypeConverter(typeof(StiListBoxElementSelectionTypeConverter))]
        [StiCategory("ListBox")]
        [Description("How the user selects the items: a plain item, a check box or a radio button.")]
        [StiOrder(107)]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiListBoxSelectionType SelectionType { get; set; } = StiListBoxSelectionType.Single;

        [StiSerializable(StiSerializationVisibility.Reference)]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [Browsable(true)]
        [StiCategory("Behavior")]
        [Editor("Stimulsoft.Report.Components.Design.StiElementInteractionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiOrder(205)]
        [StiPropertyLevel(StiLevel.Standard)]
        public override StiInteraction Interaction
        {
            get => base.Interaction;
            set => base.Interaction = value;
        }
        // This mirrors ShouldSerializeDashboardInteraction; serialization of Interaction follows
        // the dashboard interaction, not base.Interaction.
        private bool ShouldSerializeInteraction()
        {
            return DashboardInteraction == null || !DashboardInteraction.IsDefault;
        }

        [StiSerializable]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(null)]
        [Browsable(false)]
        public string InitialValue { get; set; }

        [StiSerializable]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(null)]
        [Browsable(false)]
        public string ParentKey { get; set; }

        [StiSerializable(StiSerializationVisibility.Reference)]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiNameListBoxMeter NameMeter { get; set; }

        [StiSerializable(StiSerializationVisibility.Reference)]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiKeyListBoxMeter KeyMeter { get; set; }

        #endregion

        #region Data Transformation

        [TypeConverter(typeof(StiDataTransformationConverter))]
        [Editor("Stimulsoft.Report.Components.Design.StiDataTransformationEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("ListBox")]
        [StiOrder(102)]
        [StiPropertyLevel(StiLevel.Standard)]
        public object DataTransformation { get; set; } = new object();

        public StiListBoxElement()
			: this(RectangleD.Empty)
		{
		}

        [StiSerializable]
        [StiCategory("ListBox")]
        [DefaultValue("")]
        [StiOrder(103)]
        [StiPropertyLevel(StiLevel.Standard)]
        public string Group { get; set; } = "";

        #endregion

        #region Event

        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Behavior")]
        [Description("Specifies the mode in which this element applies to the filter.")]
        [StiOrder(198)]
        [DefaultValue(StiFilterInclusionMode.Filtered)]
        public StiFilterInclusionMode InclusionMode { get; set; } = StiFilterInclusionMode.Filtered;

        #endregion

        #region IStiFilterElement
        private List<StiDataFilterRule> userFilters = new List<StiDataFilterRule>();
        #endregion

        #region IStiDataTransformationElement

        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.Content)]
        public List<StiDataActionRule> TransformActions { get; set; } = new List<StiDataActionRule>();

        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.Content)]
        public virtual List<StiDataFilterRule> TransformFilters { get; set; } = new List<StiDataFilterRule>();

        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.Content)]
        public List<StiDataSortRule> TransformSorts { get; set; } = new List<StiDataSortRule>();
        #endregion

        #region IStiDataFilters
        private List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();
        #endregion

        #region IStiDashboardElementStyle
        private StiElementStyleIdent style = StiElementStyleIdent.Auto;
        private string customStyleName = "";
        #endregion

        #region IStiFont
        private System.Drawing.Font font = new System.Drawing.Font("Arial", 8f);
        #endregion

        #region IStiForeColor
        private Color foreColor = Color.Transparent;
        #endregion

        #region IStiSimpleShadow
        private StiSimpleShadow shadow = new StiSimpleShadow();
        #endregion

        #region IStiCornerRadius
        private StiCornerRadius cornerRadius = new StiCornerRadius(0F);
        #endregion

        #region ListBox
        private int maxSelectedItems;
        #endregion

        #region IStiItem

        public StiListBoxElement(RectangleD rect)
     : base(rect)
        {
            // Every new element starts with a filter interaction, so a freshly created one
            // serializes an interaction and its ShouldSerialize checks see a non-null value.
            this.DashboardInteraction = new StiFilterDashboardInteraction();
        }
        #endregion
    }
}
