#region Using directives
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A cross-tab style of the report: one color, from which the fields of a cross-tab take their backs (its
    /// titles and headers a light tint of it, its totals the color itself, its summaries white) and their
    /// frames. A cross-tab whose CrossTabStyle names it gives it to the fields it makes.
    /// </summary>
    public class StiCrossTabStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor("Color", Color);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            var property = jObject.Property("Color");
            if (property != null)
                this.Color = StiJsonReportObjectHelper.DeserializeColor(property);
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color Color { get; set; } = Color.FromArgb(68, 114, 196);

        /// <summary>
        /// Gets the back of the cross-tab's titles and headers that the style gives: a light tint of its color.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Color ColumnHeaderBackColor => StiColorUtils.Light(Color, 50);

        /// <summary>
        /// Gets the back of the cross-tab's summary cells that the style gives.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Color CellBackColor => Color.White;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            var crossTab = component as StiCrossTab;
            if (crossTab == null || (styleElements & StiStyleElements.Brush) == 0) return;

            foreach (StiComponent comp in crossTab.Components)
            {
                if (comp is StiCrossTotal)
                {
                    this.Color = StiBrush.ToColor(((StiCrossTotal)comp).Brush);
                    return;
                }
            }
        }

        /// <summary>
        /// A cross-tab takes the style by name and each of its fields the style's colors; a field alone
        /// takes the colors.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var crossTab = component as StiCrossTab;
            if (crossTab != null)
            {
                crossTab.CrossTabStyle = Name;
                foreach (StiComponent comp in crossTab.Components)
                    SetStyleToComponent(comp);

                return;
            }

            var field = component as StiCrossField;
            if (field == null) return;

            var back = field is StiCrossSummary
                ? Color.White
                : field is StiCrossTotal ? Color : StiColorUtils.Light(Color, 50);

            field.Brush = new StiSolidBrush(back);
            field.TextBrush = new StiSolidBrush(field is StiCrossTotal ? Color.White : Color.Black);
            field.Border = new StiBorder(StiBorderSides.All, StiColorUtils.Dark(Color, 20), 1, StiPenStyle.Solid);
        }

        /// <summary>
        /// Draws the tile of the style in a gallery: the light header over the color of the totals.
        /// </summary>
        public void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            var height = rect.Height / 3;
            using (var brush = new SolidBrush(StiColorUtils.Light(Color, 50)))
                g.FillRectangle(brush, rect.X, rect.Y, rect.Width, height);

            using (var brush = new SolidBrush(Color))
                g.FillRectangle(brush, rect.X, rect.Y + height, rect.Width, rect.Height - height);
        }

        /// <summary>
        /// Draws a preview of the style: its gallery tile and its name.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            DrawStyleForGallery(g, rect);
            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, Brushes.White, rect, format);
            }
        }
        #endregion

        #region this
        public StiCrossTabStyle() : this(string.Empty)
        {
        }

        public StiCrossTabStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
