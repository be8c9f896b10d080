#region Using directives
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A watermark style of the report: the text of a page's watermark, its angle and brush, and whether it
    /// shows.
    /// </summary>
    public class StiWatermarkStyle : StiBaseStyle
    {
        #region ICloneable
        public override object Clone()
        {
            var style = (StiWatermarkStyle)base.Clone();
            style.TextBrush = (StiBrush)this.TextBrush?.Clone();
            return style;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty("Text", Text);
            jObject.AddPropertyFloat("TextAngle", TextAngle, 45f);
            jObject.AddPropertyBrush("TextBrush", TextBrush);
            jObject.AddPropertyBool("TextEnabled", TextEnabled, true);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Text":
                        this.Text = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "TextAngle":
                        this.TextAngle = StiJsonReportObjectHelper.DeserializeFloat(property);
                        break;

                    case "TextBrush":
                        this.TextBrush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case "TextEnabled":
                        this.TextEnabled = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        public float TextAngle { get; set; } = 45f;

        [StiSerializable]
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.FromArgb(50, 0, 0, 0));

        [StiSerializable]
        public bool TextEnabled { get; set; } = true;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            var watermark = (component as StiPage)?.Watermark;
            if (watermark == null) return;

            this.Text = watermark.Text;
            this.TextAngle = watermark.Angle;
            this.TextEnabled = watermark.Enabled;

            if ((styleElements & StiStyleElements.TextBrush) > 0 && watermark.TextBrush != null)
                this.TextBrush = (StiBrush)watermark.TextBrush.Clone();
        }

        public override void SetStyleToComponent(StiComponent component)
        {
            var watermark = (component as StiPage)?.Watermark;
            if (watermark == null) return;

            watermark.Text = Text;
            watermark.Angle = TextAngle;
            watermark.Enabled = TextEnabled;

            if (TextBrush != null)
                watermark.TextBrush = (StiBrush)TextBrush.Clone();
        }
        #endregion

        #region this
        public StiWatermarkStyle() : this(string.Empty)
        {
        }

        public StiWatermarkStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
