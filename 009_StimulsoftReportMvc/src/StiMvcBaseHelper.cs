using System.Web.Mvc;

namespace Stimulsoft.Report.Mvc
{
    public static class StiMvcBaseHelper
    {
        public static StiMvcHelper Stimulsoft(this HtmlHelper htmlHelper)
        {
            // A new helper instance is created for every call; each call sets its
            // htmlHelper before returning it.
            StiMvcHelper helper = new StiMvcHelper();
            helper.htmlHelper = htmlHelper;
            return helper;
        }
    }
}
