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
    /// Describes the shape type which draws a rectangle with rounded corners.
    /// </summary>
    public class StiRoundedRectangleShapeType : StiShapeTypeService
    {
        #region Properties
        /// <summary>
        /// Gets or sets the factor of the rounding: the radius is this part of the shorter side (taken at most 100).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0.2f)]
        public float Round { get; set; } = 0.2f;

        public StiRoundedRectangleShapeType()
        {
        }

        public StiRoundedRectangleShapeType(float round)
        {
            this.Round = round;
        }
        #endregion

        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            var radius = Math.Min(Math.Min(rect.Width, rect.Height), 100f) * Round;
            var diameter = radius * 2;

            path.StartFigure();
            if (diameter <= 0)
            {
                path.AddRectangle(rect);
                return;
            }

            path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            path.AddArc(rect.Right - diameter, rect.Y, diameter, diameter, 270, 90);
            path.AddArc(rect.Right - diameter, rect.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(rect.X, rect.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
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
            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(Round))
                    this.Round = StiJsonReportObjectHelper.DeserializeFloat(property);
            }
        }
        #endregion
    }
}
