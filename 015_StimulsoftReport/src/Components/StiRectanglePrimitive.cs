using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the rectangle primitive: each of its four sides can be shown or hidden.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiRectanglePrimitiveDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfRectanglePrimitiveDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiRectanglePrimitiveGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiRectanglePrimitiveWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiRectanglePrimitive : StiCrossLinePrimitive
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value which indicates that the top side is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets a property which indicates whether the top side of the rectangle is drawn.")]
        public virtual bool TopSide { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates that the left side is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets a property which indicates whether the left side of the rectangle is drawn.")]
        public virtual bool LeftSide { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates that the bottom side is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets a property which indicates whether the bottom side of the rectangle is drawn.")]
        public virtual bool BottomSide { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates that the right side is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets a property which indicates whether the right side of the rectangle is drawn.")]
        public virtual bool RightSide { get; set; } = true;
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiRectanglePrimitive;

        public override string LocalizedName => StiLocalization.Get("Components", "StiRectanglePrimitive");

        public override StiComponent CreateNew()
        {
            return new StiRectanglePrimitive();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool(nameof(TopSide), TopSide, true);
            jObject.AddPropertyBool(nameof(LeftSide), LeftSide, true);
            jObject.AddPropertyBool(nameof(BottomSide), BottomSide, true);
            jObject.AddPropertyBool(nameof(RightSide), RightSide, true);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(TopSide):
                        this.TopSide = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(LeftSide):
                        this.LeftSide = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(BottomSide):
                        this.BottomSide = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(RightSide):
                        this.RightSide = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoRectanglePrimitiveInfo info)
        {
            base.SetUndoRedoState(info);

            this.Style = info.Style;
            this.Color = info.Color;
            this.Size = info.Size;
            this.TopSide = info.TopSide;
            this.LeftSide = info.LeftSide;
            this.BottomSide = info.BottomSide;
            this.RightSide = info.RightSide;
        }
        #endregion

        #region this
        public StiRectanglePrimitive() : this(RectangleD.Empty)
        {
        }

        public StiRectanglePrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
