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
    /// Describes the shape type which draws a chevron which points to the direction.
    /// </summary>
    public class StiChevronShapeType : StiShapeTypeService
    {
        #region Properties
        /// <summary>
        /// Gets or sets the direction of the shape.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiShapeDirection.Right)]
        public StiShapeDirection Direction { get; set; } = StiShapeDirection.Right;
        #endregion

        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, Direction, 0f, 0f, 0.7f, 0f, 1f, 0.5f, 0.7f, 1f, 0f, 1f, 0.3f, 0.5f);
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyEnum(nameof(Direction), Direction, StiShapeDirection.Right);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(Direction))
                    this.Direction = StiJsonReportObjectHelper.DeserializeEnum<StiShapeDirection>(property);
            }
        }
        #endregion

        #region this
        public StiChevronShapeType()
        {
        }

        public StiChevronShapeType(StiShapeDirection direction)
        {
            this.Direction = direction;
        }
        #endregion
    }
}
