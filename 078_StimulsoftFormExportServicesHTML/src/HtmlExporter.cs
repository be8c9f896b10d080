/*
 * Exports a form by constructing an ExportToHTML for it and saving the result to the relative file
 * path HTML.html.
 */
using Stimulsoft.Form.Elements;
using Stimulsoft.Form.Export.Services.HTML.HTML;

namespace Stimulsoft.Form.Export.Services.HTML
{
    public class HtmlExporter
    {
        public static void Export(StiFormElement form)
        {
            ExportToHTML exportToHTML = new ExportToHTML(form);
            exportToHTML.Save("HTML.html");
        }
    }
}
