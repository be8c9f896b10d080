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
    /// A progress style of the report: the colors of the track, the band and the series of the progress elements of a dashboard, their text and back.
    /// </summary>
    public class StiProgressStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor("TrackColor", TrackColor);
            jObject.AddPropertyColor("BandColor", BandColor);
            jObject.AddPropertyArrayColor("SeriesColors", SeriesColors);
            jObject.AddPropertyColor("ForeColor", ForeColor);
            jObject.AddPropertyColor("BackColor", BackColor);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "TrackColor":
                        this.TrackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "BandColor":
                        this.BandColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "SeriesColors":
                        this.SeriesColors = StiJsonReportObjectHelper.DeserializeArrayColor(property);
                        break;

                    case "ForeColor":
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "BackColor":
                        this.BackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color TrackColor { get; set; } = Color.FromArgb(230, 230, 230);

        [StiSerializable]
        public Color BandColor { get; set; } = Color.FromArgb(68, 114, 196);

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

        [StiSerializable]
        public Color ForeColor { get; set; } = Color.FromArgb(60, 60, 60);

        [StiSerializable]
        public Color BackColor { get; set; } = Color.White;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A iprogress element of a dashboard takes the style by its name, as a custom style.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiDashboardElementStyle;
            if (!(component is IStiProgressElement) || element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }

        /// <summary>
        /// Draws a preview of the style: its back, the track and the band over half of it, and its name.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, rect);

            var height = System.Math.Max(2, rect.Height / 4);
            var top = rect.Bottom - height - 2;
            using (var brush = new SolidBrush(TrackColor))
                g.FillRectangle(brush, rect.X + 2, top, rect.Width - 4, height);

            using (var brush = new SolidBrush(BandColor))
                g.FillRectangle(brush, rect.X + 2, top, (rect.Width - 4) / 2, height);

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
        public StiProgressStyle() : this(string.Empty)
        {
        }

        public StiProgressStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
