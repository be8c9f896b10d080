using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Text;
using StiTextElement = Stimulsoft.Dashboard.Components.Text.StiTextElement;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The text of a text element: its plain text with each block that names a measure ("{Total}", by the measure's
    /// unique name) replaced by the measure's value in the element's data (without measures, each block by its value;
    /// an expression of the report evaluated by the report), drawn in the element's fore color, wrapped
    /// where its size mode wraps, right to left where it says so.
    /// </summary>
    public class StiTextAtom : StiElementAtom
    {
        #region Properties
        public string Text { get; private set; }
        #endregion

        #region Methods
        public override void Render()
        {
            var element = (StiTextElement)Element;
            var text = element.GetSimpleText() ?? string.Empty;
            var row = DataTable?.Rows.FirstOrDefault();

            // An expression of the report is evaluated by the report; the blocks of a text without measures take the
            // values of their own measures (StiTextElement.GetMeters), in their order.
            if (element.IsReportParserExpression)
                text = StiReportParser.Parse(text, element, false, null, true, false);
            else if (element.Measures.Count == 0 && row != null)
                text = StiExpressionHelper.ReplaceExpressionBlocksByValues(text, row.Select(v => v?.ToString() ?? string.Empty).ToList());

            foreach (var pair in StiTextMeasureMeter.GetUniqueNames(element.Measures))
            {
                var index = DataTable?.Meters.IndexOf(pair.Value) ?? -1;
                var value = row != null && index >= 0 && index < row.Length ? row[index] : null;
                text = Regex.Replace(text, @"\{\s*" + Regex.Escape(pair.Key) + @"\s*\}", _ => value?.ToString() ?? string.Empty, RegexOptions.IgnoreCase);
            }

            Text = text;
        }

        /// <summary>
        /// The address of the element's link (the href of its first link tag) where the point is over the text, else null.
        /// </summary>
        public string GetHyperlinkUnderMouse(Point point)
        {
            var link = Regex.Match(((StiTextElement)Element).Text ?? string.Empty, @"<a\s[^>]*href\s*=\s*[""']([^""']+)[""']", RegexOptions.IgnoreCase);
            return link.Success && !string.IsNullOrEmpty(Text) && Location.ToRectangleF().Contains(point) ? link.Groups[1].Value : null;
        }

        public override void Paint(Graphics g)
        {
            if (string.IsNullOrEmpty(Text)) return;

            var element = (StiTextElement)Element;
            var scale = (float)StiElementScale.Factor(Element);
            using (var font = new Font("Arial", 10 * scale))
            using (var brush = new SolidBrush(StiDashboardStyleHelper.GetForeColor(Element)))
            using (var format = new StringFormat())
            {
                if (element.SizeMode != StiTextSizeMode.Wrap)
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                if (element.RightToLeft)
                    format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                g.DrawString(Text, font, brush, Location.ToRectangleF(), format);
            }
        }
        #endregion

        public StiTextAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
