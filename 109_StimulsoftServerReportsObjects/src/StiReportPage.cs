/*
 * Holds a report page as the packed bytes from StiReportPageHelper, and rebuilds an StiPage on
 * request.
 */
namespace Stimulsoft.Server.Reports.Objects
{
    public class StiReportPage
    {
        public byte[] Content { get; set; }

        public Stimulsoft.Report.Components.StiPage GetPage()
        {
            // Unlike a bookmark, empty or null Content gives a new blank page here, never null.
            return StiReportPageHelper.Load(this.Content);
        }

        public StiReportPage()
        {
        }

        public StiReportPage(byte[] content)
        {
            this.Content = content;
        }

        public StiReportPage(Stimulsoft.Report.Components.StiPage page)
        {
            // Serializes the page immediately, so later changes to the page are not reflected in
            // Content.
            this.Content = StiReportPageHelper.Save(page, false);
        }
    }
}
