using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using StiTextElement = Stimulsoft.Dashboard.Components.Text.StiTextElement;

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Represents the tool for rendering a text element: a text component with the element's text, its measures'
    /// values put in (the text atom's), in the element's fore color, wrapped as its size mode says.
    /// </summary>
    public class StiTextElementExportTool : StiElementExportTool
    {
        #region Methods.Render
        protected override void RenderContent(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            var textElement = element as StiTextElement;
            if (textElement == null) return;

            var dataTable = element.IsQuerable ? GetDataTable(element) : null;
            var atom = StiElementAtom.Get(rect, element, dataTable, null, false) as StiTextAtom;

            destination.Components.Add(new StiText(rect)
            {
                Name = element.Name + "_Content",
                Text = atom?.Text ?? string.Empty,
                TextBrush = new StiSolidBrush(StiDashboardStyleHelper.GetForeColor(element)),
                WordWrap = textElement.SizeMode == StiTextSizeMode.Wrap,
                Page = destination.Page
            });
        }
        #endregion
    }
}
