using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Components.Text
{
    /// <summary>
    /// The text element: a text (with markup) whose blocks in braces take the values of its measures by their unique
    /// names ("Total: {Total}") or other expressions of the report; the measures are aggregated over the data they
    /// name, in one row.
    /// </summary>
    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiText.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiTextElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiTextElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Visualizers.StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiTextElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiTextElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiTextElement : StiElement, IStiTextElement
    {
        #region ICloneable.override
        public override object Clone(bool cloneProperties)
        {
            var element = base.Clone(cloneProperties) as StiTextElement;
            element.Measures = this.Measures.Select(m => m.Clone() as StiTextMeasureMeter).ToList();
            return element;
        }
        #endregion

        #region IStiJsonReportObject.override
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text);
            jObject.AddPropertyEnum(nameof(SizeMode), SizeMode, StiTextSizeMode.Wrap);
            jObject.AddPropertyBool(nameof(RightToLeft), RightToLeft);
            jObject.AddPropertyStringNullOrEmpty(nameof(Group), Group);
            jObject.AddPropertyJObject(nameof(Measures), StiJsonReportObjectHelper.Serialize.JObjectCollection(Measures, mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Text):
                        this.Text = property.DeserializeString();
                        break;

                    case nameof(SizeMode):
                        this.SizeMode = property.DeserializeEnum<StiTextSizeMode>();
                        break;

                    case nameof(RightToLeft):
                        this.RightToLeft = property.DeserializeBool();
                        break;

                    case nameof(Group):
                        this.Group = property.DeserializeString();
                        break;

                    case nameof(Measures):
                        var measures = property.Value as JObject;
                        this.Measures = measures?.Properties()
                            .Select(p => StiMeterLoader.LoadFromJson(p.Value as JObject) as StiTextMeasureMeter)
                            .Where(m => m != null)
                            .ToList() ?? new List<StiTextMeasureMeter>();
                        break;
                }
            }
        }
        #endregion

        #region IStiElement
        /// <summary>
        /// The measures; a text without measures whose blocks are no expression of the report has a measure of each
        /// block ("Total {Sum(Orders.Amount)}"), as the web content element has of the blocks of its address.
        /// </summary>
        public override List<IStiMeter> GetMeters()
        {
            if (Measures.Count == 0 && !IsReportParserExpression)
                return StiExpressionHelper.FetchBlocksFromExpression(GetSimpleText()).Select(b => new StiTextMeasureMeter(b, b, b)).Cast<IStiMeter>().ToList();

            return Measures.Cast<IStiMeter>().ToList();
        }

        public override List<string> RetrieveUsedDataNames()
        {
            return StiUsedDataHelper.GetMany(GetMeters());
        }

        /// <summary>
        /// A text without measures or blocks of data queries no data.
        /// </summary>
        [Browsable(false)]
        public override bool IsQuerable => GetMeters().Count > 0;

        public override string LocalizedName => StiLocalization.Get("Components", "StiText");

        /// <summary>
        /// The text is an expression of the report (it has no measures, and blocks that the report parser takes: a time
        /// or "this" expression, a variable; every text where the options say so): the viewer shows it without querying data.
        /// </summary>
        [Browsable(false)]
        public bool IsReportParserExpression => Measures.Count == 0 && Regex.IsMatch(Text ?? string.Empty, @"\{[^{}]+\}") && StiElementExpressionValidator.IsReportParserText(Text, Report);
        #endregion

        #region IStiTextElement
        /// <summary>
        /// The text without its markup (the tags of its rich text) and with its entities decoded.
        /// </summary>
        public string GetSimpleText()
        {
            if (string.IsNullOrEmpty(Text)) return Text;

            var text = Regex.Replace(Text, @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return System.Net.WebUtility.HtmlDecode(text);
        }

        public List<IStiTextMeasureMeter> GetMeasures()
        {
            return Measures.Cast<IStiTextMeasureMeter>().ToList();
        }

        public void AddMeasure()
        {
            Measures.Add(new StiTextMeasureMeter());
        }

        /// <summary>
        /// The measure that totals the cell ("Sum(Orders.Amount)" for a number column), added to the measures.
        /// </summary>
        public IStiTextMeasureMeter GetMeasure(IStiAppDataCell cell)
        {
            var meter = StiMeterHelper.Text.GetMeter(cell);
            Measures.Add(meter);
            return meter;
        }

        public void RemoveMeasure(int index)
        {
            if (index >= 0 && index < Measures.Count)
                Measures.RemoveAt(index);
        }

        public void InsertMeasure(int index, IStiTextMeasureMeter meter)
        {
            if (meter is StiTextMeasureMeter measure)
                Measures.Insert(System.Math.Max(0, System.Math.Min(index, Measures.Count)), measure);
        }

        public void RemoveAllMeasures()
        {
            Measures.Clear();
        }

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Text")]
        public string Text { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiTextSizeMode.Wrap)]
        [StiCategory("Text")]
        public StiTextSizeMode SizeMode { get; set; } = StiTextSizeMode.Wrap;

        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Text")]
        public bool RightToLeft { get; set; }

        /// <summary>
        /// The name of the style of the text (a report style), empty for none.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string Style { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Text")]
        public string Group { get; set; } = string.Empty;
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiTextMeasureMeter> Measures { get; set; } = new List<StiTextMeasureMeter>();
        #endregion

        public StiTextElement()
            : this(Base.Drawing.RectangleD.Empty)
        {
        }

        public StiTextElement(Base.Drawing.RectangleD rect)
            : base(rect)
        {
        }
    }
}
