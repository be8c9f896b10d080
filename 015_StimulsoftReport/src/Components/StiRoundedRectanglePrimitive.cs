using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.UndoRedo;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the rectangle primitive with rounded corners.
    /// </summary>
    [StiGdiPainter(typeof(StiRoundedRectanglePrimitiveGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiRoundedRectanglePrimitiveWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiRoundedRectanglePrimitive : StiRectanglePrimitive
    {
        #region Properties
        /// <summary>
        /// Gets or sets the factor of the rounding of the corners.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0.2f)]
        [Description("Gets or sets factor of rounding.")]
        public virtual float Round { get; set; } = 0.2f;
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiRoundedRectanglePrimitive;

        public override string LocalizedName => StiLocalization.Get("Components", "StiRoundedRectanglePrimitive");

        public override StiComponent CreateNew()
        {
            return new StiRoundedRectanglePrimitive();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyFloat(nameof(Round), Round, 0.2f);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Round):
                        this.Round = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoRoundedRectanglePrimitiveInfo info)
        {
            base.SetUndoRedoState(info);

            this.Style = info.Style;
            this.Color = info.Color;
            this.Size = info.Size;
            this.TopSide = info.TopSide;
            this.LeftSide = info.LeftSide;
            this.BottomSide = info.BottomSide;
            this.RightSide = info.RightSide;
            this.Round = info.Round;
        }
        #endregion

        #region this
        public StiRoundedRectanglePrimitive() : this(RectangleD.Empty)
        {
        }

        public StiRoundedRectanglePrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
