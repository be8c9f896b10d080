using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the base class of the primitives: lines and rectangles drawn with a pen.
    /// </summary>
    public abstract class StiLinePrimitive :
        StiPrimitive,
        IStiColor
    {
        #region Properties
        /// <summary>
        /// Gets or sets the color of the line.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets line color.")]
        public virtual Color Color { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the width of the line.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1f)]
        [Description("Gets or sets size of the line.")]
        public virtual float Size { get; set; } = 1f;

        /// <summary>
        /// Gets or sets the style of the line.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPenStyle.Solid)]
        [Description("Gets or sets a pen style.")]
        public virtual StiPenStyle Style { get; set; } = StiPenStyle.Solid;
        #endregion

        #region Methods
        /// <summary>
        /// Returns a pen which draws the line with its color, width and style.
        /// </summary>
        public virtual Pen GetPen(float zoom)
        {
            var pen = new Pen(Color, Size * zoom);
            pen.DashStyle = StiPenUtils.GetPenStyle(Style);
            return pen;
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor(nameof(Color), Color, Color.Black);
            jObject.AddPropertyFloat(nameof(Size), Size, 1f);
            jObject.AddPropertyEnum(nameof(Style), Style, StiPenStyle.Solid);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Color):
                        this.Color = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case nameof(Size):
                        this.Size = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case nameof(Style):
                        this.Style = StiJsonReportObjectHelper.DeserializeEnum<StiPenStyle>(property);
                        break;
                }
            }
        }
        #endregion

        #region this
        protected StiLinePrimitive() : this(RectangleD.Empty)
        {
        }

        protected StiLinePrimitive(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
