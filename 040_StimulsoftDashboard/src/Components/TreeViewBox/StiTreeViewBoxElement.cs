using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Components.TreeViewBox
{
    /// <summary>
    /// The tree view box element: the tree view of its key meters' values in a drop-down box (the tree view's data,
    /// filters and selection), of a fixed height by default.
    /// </summary>
    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiTreeViewBox.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiTreeViewBoxElementExportTool, Stimulsoft.Dashboard.Export, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiTreeViewBoxElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Visualizers.StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiTreeViewBoxElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Visualizers.StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiTreeViewBoxElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiTreeViewBoxElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiTreeViewBoxElement : StiTreeViewElement, IStiTreeViewBoxElement, IStiFixedHeightElement
    {
        #region IStiJsonReportObject.override
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyBool(nameof(FixedHeight), FixedHeight, true);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            // A missing property means the default: a fixed height.
            var property = jObject.Property(nameof(FixedHeight));
            FixedHeight = property == null || property.DeserializeBool();
        }
        #endregion

        #region IStiFixedHeightElement
        [Browsable(false)]
        public bool IsFixedHeight => FixedHeight;
        #endregion

        #region IStiTreeViewBoxElement
        /// <summary>
        /// The box keeps the height of one line (its default height) where this is set.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        [StiCategory("Behavior")]
        public bool FixedHeight { get; set; } = true;
        #endregion

        #region StiComponent
        public override string LocalizedName => StiLocalization.Get("Components", "StiTreeViewBox");

        [Browsable(false)]
        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 200, 40);
        #endregion

        public StiTreeViewBoxElement() : this(RectangleD.Empty)
        {
        }

        public StiTreeViewBoxElement(RectangleD rect) : base(rect)
        {
        }
    }
}
