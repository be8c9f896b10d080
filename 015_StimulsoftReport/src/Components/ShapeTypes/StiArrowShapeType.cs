using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws an arrow which points to the direction.
    /// </summary>
    public class StiArrowShapeType : StiShapeTypeService
    {
        #region Properties
        /// <summary>
        /// Gets or sets the direction of the arrow.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiShapeDirection.Up)]
        public StiShapeDirection Direction { get; set; } = StiShapeDirection.Up;

        /// <summary>
        /// Gets or sets the inset of the shaft from each side, as a part of the width of the arrow.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0.3f)]
        public float ArrowWidth { get; set; } = 0.3f;

        /// <summary>
        /// Gets or sets the length of the head, as a part of the length of the arrow; 0 makes the head
        /// as long as half of the shorter side.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0.4f)]
        public float ArrowHeight { get; set; } = 0.4f;
        #endregion

        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            var vertical = Direction == StiShapeDirection.Up || Direction == StiShapeDirection.Down;
            var length = vertical ? rect.Height : rect.Width;
            var head = ArrowHeight == 0
                ? Math.Min(rect.Width / 2, rect.Height / 2) / length
                : ArrowHeight;
            var inset = ArrowWidth;

            AddPolygon(path, rect, Direction,
                0f, inset,
                1f - head, inset,
                1f - head, 0f,
                1f, 0.5f,
                1f - head, 1f,
                1f - head, 1f - inset,
                0f, 1f - inset);
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyEnum(nameof(Direction), Direction, StiShapeDirection.Up);
            jObject.AddPropertyFloat(nameof(ArrowWidth), ArrowWidth, 0.3f);
            jObject.AddPropertyFloat(nameof(ArrowHeight), ArrowHeight, 0.4f);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Direction):
                        this.Direction = StiJsonReportObjectHelper.DeserializeEnum<StiShapeDirection>(property);
                        break;

                    case nameof(ArrowWidth):
                        this.ArrowWidth = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(ArrowHeight):
                        this.ArrowHeight = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;
                }
            }
        }
        #endregion

        #region this
        public StiArrowShapeType()
        {
        }

        public StiArrowShapeType(StiShapeDirection direction, float arrowWidth, float arrowHeight)
        {
            this.Direction = direction;
            this.ArrowWidth = arrowWidth;
            this.ArrowHeight = arrowHeight;
        }
        #endregion
    }
}
