/*
 * Exposes the report under a web class name, and ToolboxItem(false) keeps it out of the designer
 * toolbox.
 */
namespace Stimulsoft.Report.Web
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiReportWeb : DorlaRelReport
    {
        public StiReportWeb()
            : base()
        {
        }
    }
}
