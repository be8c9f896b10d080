/*
 * Dashboard shape element: a shape type drawn with a fill brush, a stroke color and a border size,
 * plus a title that starts hidden and a click interaction. Each shape setter stores a changed
 * value and then calls InvokeRefreshControl with the property name, so assigning an equal value
 * does nothing. SaveToJsonObject and LoadFromJsonObject extend the base JSON with these properties
 * and keep only text or shape dashboard interactions. GetNestedPages follows a show-dashboard
 * click to its drill-down page in the report.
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
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.Shape
{
    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiShape.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiShapeElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiShapeElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiShapeElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiShapeElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiShapeElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiShapeElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiShapeElement : StiElement, IStiShapeElement, IStiGlobalizationProvider
    {
        #region ICloneable.override
        /// <summary>
        /// Starts from the base clone, then gives the clone its own copies of Title, ShapeType and
        /// DashboardInteraction, so later edits to the clone do not reach the original's objects; a
        /// null source stays null.
        /// </summary>
        public override object Clone(bool cloneProperties)
        {
            var shapeElement = base.Clone(cloneProperties) as StiShapeElement;
            // Title is cast to StiTitle for cloning, and the result is null when Title is null or
            // the copy is not a StiTitle.
            shapeElement.Title = ((StiTitle)Title)?.Clone() as StiTitle;
            shapeElement.ShapeType = ShapeType?.Clone() as StiShapeTypeService;
            shapeElement.DashboardInteraction = ((ICloneable)DashboardInteraction)?.Clone() as StiDashboardInteraction;
            return shapeElement;
        }
        #endregion

        #region IStiMobileJsonObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            // The base output's Padding is dropped and written again below through
            // Padding.SaveToJsonObject with all-zero defaults, which match this element's zero
            // default padding.
            jObject.RemoveProperty("Padding");

            if (Title != null)
                jObject.AddPropertyJObject("Title", ((StiTitle)Title).SaveToJsonObject(mode));

            jObject.AddPropertyBrush("Fill", Fill);
            jObject.AddPropertyColor("Stroke", Stroke, Color.Black);
            jObject.AddPropertyFloat("Size", Size, 1f);
            // ShapeType, Padding and ClickEvent are written on every save, unlike Title, which is
            // added only when it is set.
            jObject.AddPropertyJObject("ShapeType", ShapeType.SaveToJsonObject(mode));
            jObject.AddPropertyJObject("Padding", Padding.SaveToJsonObject(mode, 0, 0, 0, 0));
            jObject.AddPropertyJObject("ClickEvent", ClickEvent.SaveToJsonObject(mode));

            // Only text and shape dashboard interactions are written; any other kind, or null,
            // leaves the key out, which mirrors the filter applied in LoadFromJsonObject.
            if (DashboardInteraction is StiTextDashboardInteraction || DashboardInteraction is StiShapeDashboardInteraction)
                jObject.AddPropertyJObject("DashboardInteraction", ((IStiJsonReportObject)DashboardInteraction).SaveToJsonObject(mode));

            return jObject;
        }

        /// <summary>
        /// Runs the base loader first, then walks every JSON property and applies the ones this
        /// element owns; names not listed are skipped here, and properties missing from the JSON
        /// keep their current values.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Title":
                        Title = StiTitle.CreateFromJsonObject((JObject)property.Value);
                        break;

                    case "Fill":
                        this.Fill = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "Stroke":
                        this.Stroke = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "Size":
                        // Assigns the field directly, so the setter's clamp to at least 1 and its
                        // refresh call are bypassed: a stored 0.5 loads as 0.5.
                        this.size = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case "ShapeType":
                        ShapeType = StiShapeTypeService.CreateFromJsonObject((JObject)property.Value);
                        break;

                    case "DashboardInteraction":
                        var interaction = StiDashboardInteractionLoader.LoadInteractionFromJsonObject((JObject)property.Value);
                        // An interaction of any other type is discarded, and DashboardInteraction
                        // becomes null.
                        this.DashboardInteraction = interaction is StiTextDashboardInteraction || interaction is StiShapeDashboardInteraction ? interaction : null;
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The override only attaches dashboard-specific converter, editor and category attributes;
        /// get and set pass straight through to the base property.
        /// </summary>
        [StiCategory("Behavior")]
        [StiOrder(205)]
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [Editor("Stimulsoft.Report.Components.Design.StiElementInteractionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Standard)]
        [Browsable(true)]
        public override StiInteraction Interaction
        {
            get { return base.Interaction; }
            set { base.Interaction = value; }
        }
        /// <summary>
        /// Interaction is written when DashboardInteraction is null or holds non-default settings,
        /// so a default dashboard interaction suppresses it; the cast requires the interaction to
        /// implement IStiDefault.
        /// </summary>
        private bool ShouldSerializeInteraction()
        {
            return DashboardInteraction == null || !((IStiDefault)DashboardInteraction).IsDefault;
        }

        #region override
        public override int ToolboxPosition => 316;

        public override string LocalizedName => StiLocalization.Get("Components", "StiShape");

        public override string HelpUrl => StiHelpProvider.Dashboard.Shape;

        [Browsable(false)]
        public override bool IsDefined => true;

        [Browsable(false)]
        public override bool IsQuerable => false;

        [StiSerializable]
        [StiCategory("Behavior")]
        [StiOrder(300)]
        [Description("Specifies the interior spacing of the component.")]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(typeof(StiPadding), "0,0,0,0")]
        public override StiPadding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        /// <summary>
        /// Padding is written only when it is null or not empty, so an empty padding such as the
        /// constructor's zero value is left out.
        /// </summary>
        private bool ShouldSerializePadding()
        {
            return Padding == null || !Padding.IsEmpty;
        }
        #endregion

        #region IStiGlobalizationProvider
        /// <summary>
        /// Only the "Title.Text" key is recognized; any other name is ignored silently here,
        /// whereas GetString throws ArgumentException for it.
        /// </summary>
        void IStiGlobalizationProvider.SetString(string propertyName, string value)
        {
            if (propertyName == "Title.Text")
                Title.Text = value;
        }

        string IStiGlobalizationProvider.GetString(string propertyName)
        {
            if (propertyName == "Title.Text")
                return Title.Text;

            throw new ArgumentException($"Property with name {propertyName}");
        }

        /// <summary>
        /// Lists the single localizable key, the same one that SetString and GetString accept.
        /// </summary>
        string[] IStiGlobalizationProvider.GetAllStrings()
        {
            return new[] { "Title.Text" };
        }
        #endregion

        /// <summary>
        /// Gets or sets the interaction of the component on the dashboard.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiTextDashboardInteractionConverter))]
        [Browsable(false)]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; }
        /// <summary>
        /// Same rule as ShouldSerializeInteraction: a null or non-default interaction is written.
        /// </summary>
        private bool ShouldSerializeDashboardInteraction()
        {
            return DashboardInteraction == null || !((IStiDefault)DashboardInteraction).IsDefault;
        }

        /// <summary>
        /// Gets or sets the text on the dashboard element.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Behavior")]
        [StiOrder(490)]
        [TypeConverter(typeof(StiTitleConverter))]
        public IStiTitle Title { get; set; } = new StiTitle();

        /// <summary>
        /// New elements draw a rectangle until another shape type is assigned.
        /// </summary>
        private StiShapeTypeService shapeType = new StiRectangleShapeType();

        [StiCategory("Shape")]
        [StiOrder(150)]
        [StiSerializable(StiSerializationVisibility.List)]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiShapeElementTypeServiceEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiPropertyLevel(StiLevel.Basic)]
        [RefreshProperties(RefreshProperties.All)]
        public StiShapeTypeService ShapeType
        {
            get
            {
                return shapeType;
            }
            set
            {
                // Nothing is stored or refreshed when the same value is assigned again.
                if (shapeType != value)
                {
                    this.shapeType = value;
                    InvokeRefreshControl("ShapeType");
                }
            }
        }

        private float size = 1;

        [StiCategory("Shape")]
        [StiOrder(160)]
        [StiSerializable]
        [DefaultValue(1f)]
        [Description("Gets or sets size of the border.")]
        [StiPropertyLevel(StiLevel.Basic)]
        public float Size
        {
            get
            {
                return size;
            }
            set
            {
                // Values below 1 are raised to 1: setting 0.5 stores 1, and setting 3 stores 3.
                // When size is already 1, assigning 0.5 still passes this check, stores 1 again
                // and refreshes.
                if (value != size)
                {
                    if (value < 1)
                        size = 1;
                    else
                        size = value;
                    InvokeRefreshControl("Size");
                }
            }
        }

        private StiBrush fill = new StiSolidBrush();

        /// <summary>
        /// Gets or sets a brush to fill a component.
        /// </summary>
        [StiCategory("Shape")]
        [StiOrder(140)]
        [StiSerializable]
        [Description("Gets or sets a brush to fill a component.")]
        [StiPropertyLevel(StiLevel.Basic)]
        public virtual StiBrush Fill
        {
            get
            {
                return this.fill;
            }
            set
            {
                if (fill != value)
                {
                    fill = value;
                    InvokeRefreshControl("Fill");
                }
            }
        }

        /// <summary>
        /// Fill is skipped only when it is a solid brush with a transparent color; a null fill or
        /// any other brush type is written.
        /// </summary>
        private bool ShouldSerializeFill()
        {
            if (Fill != null)
            {
                var solidBrush = Fill as StiSolidBrush;
                if (solidBrush != null)
                {
                    return solidBrush.Color != Color.Transparent;
                }
            }

            return true;
        }

        private Color stroke = Color.Black;

        [StiCategory("Shape")]
        [StiOrder(170)]
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Description("Gets or sets border color.")]
        [StiPropertyLevel(StiLevel.Basic)]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color Stroke
        {
            get
            {
                return stroke;
            }
            set
            {
                if (stroke != value)
                {
                    stroke = value;
                    InvokeRefreshControl("Stroke");
                }
            }
        }

        /// <summary>
        /// Black is the field's initial value, so only a non-black stroke is written.
        /// </summary>
        private bool ShouldSerializeStroke()
        {
            return Stroke != Color.Black;
        }
        #endregion

        #region IStiPageNests
        /// <summary>
        /// Returns null unless a click shows a dashboard, the drill-down key is set, and that key
        /// matches a page's Guid in the report; otherwise it returns a one-page list holding that
        /// page.
        /// </summary>
        public override List<StiPage> GetNestedPages()
        {
            if (DashboardInteraction == null || DashboardInteraction.OnClick != StiInteractionOnClick.ShowDashboard)
                return null;

            var pageKey = DashboardInteraction?.DrillDownPageKey;
            // An empty key means no drill-down page has been chosen, so there is nothing to nest.
            if (StiKeyHelper.IsEmptyKey(pageKey))
                return null;

            // Searches the report's pages in order, and the first page whose Guid equals the key
            // is taken.
            var page = Report.Pages
                .ToList()
                .FirstOrDefault(p => p.Guid == pageKey);

            if (page == null)
                return null;

            return new List<StiPage> { page };
        }
        #endregion

        /// <summary>
        /// Delegates to the rectangle constructor with RectangleD.Empty, so both constructors share
        /// the same defaults.
        /// </summary>
        public StiShapeElement() : this(RectangleD.Empty)
        {
        }

        /// <summary>
        /// Sets the title text to the localized component name but hides the title, sets zero
        /// padding through the overridden setter, and attaches a new shape dashboard interaction,
        /// which SaveToJsonObject then writes.
        /// </summary>
        public StiShapeElement(RectangleD rect) : base(rect)
        {
            Title.Text = LocalizedName;
            Title.Visible = false;

            Padding = new StiPadding(0);

            DashboardInteraction = new StiShapeDashboardInteraction();
        }
    }
}
