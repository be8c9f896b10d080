using System.Web.Mvc;

namespace Stimulsoft.Report.Mvc
{
    public static class StiMvcBaseHelper
    {
        private static StiMvcHelper mvcHelper = new StiMvcHelper();

        public static StiMvcHelper Stimulsoft(this HtmlHelper htmlHelper)
        {
            // A single shared helper instance is reused for every call; each call overwrites its
            // htmlHelper before returning it.
            mvcHelper.htmlHelper = htmlHelper;
            return mvcHelper;
        }
    }
}
