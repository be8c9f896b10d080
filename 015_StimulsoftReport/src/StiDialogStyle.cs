#region Using directives
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A style of the report's dialog controls: their back and text colors.
    /// </summary>
    public class StiDialogStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor("BackColor", BackColor, SystemColors.Control);
            jObject.AddPropertyColor("ForeColor", ForeColor, SystemColors.ControlText);
            jObject.AddPropertyColor("SelectedBackColor", SelectedBackColor, SystemColors.Highlight);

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

                    case "SelectedBackColor":
                        this.SelectedBackColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color BackColor { get; set; } = SystemColors.Control;

        [StiSerializable]
        public Color ForeColor { get; set; } = SystemColors.ControlText;

        /// <summary>
        /// Gets or sets the back of the selected items and of the buttons of the dialogs (the style editor shows it).
        /// </summary>
        [StiSerializable]
        public Color SelectedBackColor { get; set; } = SystemColors.Highlight;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            var control = component as StiReportControl;
            if (control == null) return;

            if ((styleElements & StiStyleElements.Brush) > 0)
                this.BackColor = control.BackColor;

            if ((styleElements & StiStyleElements.TextBrush) > 0)
                this.ForeColor = control.ForeColor;
        }

        public override void SetStyleToComponent(StiComponent component)
        {
            var control = component as StiReportControl;
            if (control == null) return;

            control.BackColor = BackColor;
            control.ForeColor = ForeColor;
        }

        /// <summary>
        /// Draws a preview of the style: its back color with its name in its text color.
        /// </summary>
        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, rect);

            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, brush, rect, format);
            }
        }
        #endregion

        #region this
        public StiDialogStyle() : this(string.Empty)
        {
        }

        public StiDialogStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
