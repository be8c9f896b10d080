#region Using directives
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A cards style of the report: the back, text and line colors of the cards of the cards elements of a dashboard and the colors of their series.
    /// </summary>
    public class StiCardsStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor("BackColor", BackColor);
            jObject.AddPropertyColor("ForeColor", ForeColor);
            jObject.AddPropertyColor("LineColor", LineColor);
            jObject.AddPropertyArrayColor("SeriesColors", SeriesColors);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "BackColor":
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "ForeColor":
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "LineColor":
                        this.LineColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "SeriesColors":
                        this.SeriesColors = StiJsonReportObjectHelper.DeserializeArrayColor(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color BackColor { get; set; } = Color.White;

        [StiSerializable]
        public Color ForeColor { get; set; } = Color.FromArgb(60, 60, 60);

        [StiSerializable]
        public Color LineColor { get; set; } = Color.FromArgb(200, 200, 200);

        [StiSerializable(StiSerializationVisibility.List)]
        public Color[] SeriesColors { get; set; } = new[]
        {
            Color.FromArgb(68, 114, 196),
            Color.FromArgb(237, 125, 49),
            Color.FromArgb(165, 165, 165),
            Color.FromArgb(255, 192, 0),
            Color.FromArgb(91, 155, 213),
            Color.FromArgb(112, 173, 71)
        };
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A icards element of a dashboard takes the style by its name, as a custom style.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiDashboardElementStyle;
            if (!(component is IStiCardsElement) || element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }

        /// <summary>
        /// Draws a preview of the style: two cards on its back, framed in its line color, and its name.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, rect);

            var width = (rect.Width - 6) / 2;
            using (var pen = new Pen(LineColor))
            {
                g.DrawRectangle(pen, rect.X + 2, rect.Y + 2, width, rect.Height - 5);
                g.DrawRectangle(pen, rect.X + 4 + width, rect.Y + 2, width, rect.Height - 5);
            }

            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (!paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, brush, rect, format);
            }
        }
        #endregion

        #region this
        public StiCardsStyle() : this(string.Empty)
        {
        }

        public StiCardsStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
