using System.IO;
using System.Web.Mvc;
using System.Web.UI;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The helper of the MVC views (Html.Stimulsoft()): it renders the viewer into the view.
    /// </summary>
    public class StiMvcHelper
    {
        internal HtmlHelper htmlHelper;

        /// <summary>
        /// The HTML of the MVC viewer with the id and the options.
        /// </summary>
        public MvcHtmlString StiMvcViewer(string id, StiMvcViewerOptions options)
        {
            var viewer = new StiMvcViewer(htmlHelper, id, options ?? new StiMvcViewerOptions());
            using (var writer = new StringWriter())
            {
                viewer.RenderControl(new HtmlTextWriter(writer));
                return MvcHtmlString.Create(writer.ToString());
            }
        }
    }
}
