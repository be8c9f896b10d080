#region Using directives
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Maps;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A map style of the report: the colors of the regions of a map (one a region, else the default color),
    /// the back and text of the map, the border of its regions and the color of their labels. A map takes it
    /// by name (its CustomStyleName).
    /// </summary>
    public class StiMapStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyArrayColor("Colors", Colors);
            jObject.AddPropertyColor("DefaultColor", DefaultColor);
            jObject.AddPropertyColor("IndividualColor", IndividualColor);
            jObject.AddPropertyColor("BackColor", BackColor);
            jObject.AddPropertyColor("ForeColor", ForeColor);
            jObject.AddPropertyColor("BorderColor", BorderColor);
            jObject.AddPropertyDouble("BorderSize", BorderSize, 0.5);
            jObject.AddPropertyColor("LabelForeground", LabelForeground);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Colors":
                        this.Colors = StiJsonReportObjectHelper.DeserializeArrayColor(property);
                        break;

                    case "DefaultColor":
                        this.DefaultColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "IndividualColor":
                        this.IndividualColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "BackColor":
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "ForeColor":
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "BorderColor":
                        this.BorderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "BorderSize":
                        this.BorderSize = property.DeserializeDouble();
                        break;

                    case "LabelForeground":
                        this.LabelForeground = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.List)]
        public Color[] Colors { get; set; } =
        {
            Color.FromArgb(68, 114, 196),
            Color.FromArgb(237, 125, 49),
            Color.FromArgb(165, 165, 165),
            Color.FromArgb(255, 192, 0),
            Color.FromArgb(91, 155, 213),
            Color.FromArgb(112, 173, 71)
        };

        [StiSerializable]
        public Color DefaultColor { get; set; } = Color.FromArgb(200, 200, 200);

        /// <summary>
        /// The tooltips of the map in the dashboards viewer: white back, black text, square corners, a light gray line.
        /// </summary>
        public virtual Stimulsoft.Base.Drawing.StiBrush ToolTipBrush => new Stimulsoft.Base.Drawing.StiSolidBrush(Color.White);

        public virtual Stimulsoft.Base.Drawing.StiBrush ToolTipTextBrush => new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);

        public virtual Stimulsoft.Base.Drawing.StiCornerRadius ToolTipCornerRadius => new Stimulsoft.Base.Drawing.StiCornerRadius();

        public virtual Stimulsoft.Base.Drawing.StiSimpleBorder ToolTipBorder => new Stimulsoft.Base.Drawing.StiSimpleBorder(
            Stimulsoft.Base.Drawing.StiBorderSides.All, Color.FromArgb(200, 200, 200), 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid);

        [StiSerializable]
        public Color IndividualColor { get; set; } = Color.FromArgb(68, 114, 196);

        [StiSerializable]
        public Color BackColor { get; set; } = Color.White;

        [StiSerializable]
        public Color ForeColor { get; set; } = Color.FromArgb(60, 60, 60);

        [StiSerializable]
        public Color BorderColor { get; set; } = Color.White;

        [StiSerializable]
        public double BorderSize { get; set; } = 0.5;

        [StiSerializable]
        public Color LabelForeground { get; set; } = Color.FromArgb(60, 60, 60);

        /// <summary>Gets or sets the colors of the heatmap kind of map.</summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiHeatmapStyleData Heatmap { get; set; } = new StiHeatmapStyleData();

        /// <summary>Gets or sets the colors of the heatmap-with-group kind of map.</summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiHeatmapWithGroupStyleData HeatmapWithGroup { get; set; } = new StiHeatmapWithGroupStyleData();
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// The map takes the style by its name.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var map = component as StiMap;
            if (map == null) return;

            map.CustomStyleName = Name;
        }

        /// <summary>
        /// Draws a preview of the style: its back, a square in each of its colors and its name.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, rect);

            var size = System.Math.Max(2, rect.Height / 3);
            var x = rect.X + 2;
            foreach (var color in Colors ?? new Color[0])
            {
                if (x + size > rect.Right) break;
                using (var brush = new SolidBrush(color))
                    g.FillRectangle(brush, x, rect.Bottom - size - 2, size, size);

                x += size + 2;
            }

            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (paintValue) return;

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
        public StiMapStyle() : this(string.Empty)
        {
        }

        public StiMapStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
