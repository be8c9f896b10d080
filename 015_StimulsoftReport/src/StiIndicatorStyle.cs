#region Using directives
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// An indicator style of the report: the colors of the positive and negative values that sparklines
    /// draw (a sparkline whose ComponentStyle names it takes them).
    /// </summary>
    public class StiIndicatorStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor("PositiveColor", PositiveColor, Color.DodgerBlue);
            jObject.AddPropertyColor("NegativeColor", NegativeColor, Color.Red);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "PositiveColor":
                        this.PositiveColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "NegativeColor":
                        this.NegativeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color PositiveColor { get; set; } = Color.DodgerBlue;

        [StiSerializable]
        public Color NegativeColor { get; set; } = Color.Red;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            var sparkline = component as StiSparkline;
            if (sparkline == null) return;

            this.PositiveColor = sparkline.PositiveColor;
            this.NegativeColor = sparkline.NegativeColor;
        }

        public override void SetStyleToComponent(StiComponent component)
        {
            var sparkline = component as StiSparkline;
            if (sparkline == null) return;

            sparkline.PositiveColor = PositiveColor;
            sparkline.NegativeColor = NegativeColor;
        }

        /// <summary>
        /// Draws a preview of the style: a positive and a negative bar in its colors and its name.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            g.FillRectangle(Brushes.White, rect);

            var width = System.Math.Max(1, rect.Height / 3);
            var middle = rect.Y + rect.Height / 2;
            using (var brush = new SolidBrush(PositiveColor))
                g.FillRectangle(brush, rect.X + 2, rect.Y + 2, width, middle - rect.Y - 2);

            using (var brush = new SolidBrush(NegativeColor))
                g.FillRectangle(brush, rect.X + 4 + width, middle, width, rect.Bottom - middle - 2);

            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (!paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, Brushes.Black, rect, format);
            }
        }
        #endregion

        #region this
        public StiIndicatorStyle() : this(string.Empty)
        {
        }

        public StiIndicatorStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
