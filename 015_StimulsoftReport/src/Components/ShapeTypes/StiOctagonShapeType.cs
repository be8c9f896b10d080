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
    /// Describes the shape type which draws an octagon: a rectangle with its four corners bevelled.
    /// </summary>
    public class StiOctagonShapeType : StiShapeTypeService
    {
        #region Properties
        /// <summary>
        /// Gets or sets the size of the bevel (used when AutoSize is false).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0f)]
        public float Bevel { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the bevel follows the size of the shape, which makes a regular octagon in a square.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool AutoSize { get; set; } = true;
        #endregion

        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            float xBevel;
            float yBevel;
            if (AutoSize)
            {
                xBevel = rect.Width / 3.413396f;
                yBevel = rect.Height / 3.413396f;
            }
            else
            {
                xBevel = Math.Min(Bevel * zoom, rect.Width / 2);
                yBevel = Math.Min(Bevel * zoom, rect.Height / 2);
            }

            path.StartFigure();
            path.AddPolygon(new[]
            {
                new PointF(rect.X + xBevel, rect.Y),
                new PointF(rect.Right - xBevel, rect.Y),
                new PointF(rect.Right, rect.Y + yBevel),
                new PointF(rect.Right, rect.Bottom - yBevel),
                new PointF(rect.Right - xBevel, rect.Bottom),
                new PointF(rect.X + xBevel, rect.Bottom),
                new PointF(rect.X, rect.Bottom - yBevel),
                new PointF(rect.X, rect.Y + yBevel)
            });
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyFloat(nameof(Bevel), Bevel);
            jObject.AddPropertyBool(nameof(AutoSize), AutoSize, true);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Bevel):
                        this.Bevel = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(AutoSize):
                        this.AutoSize = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion
    }
}
