/*
 * Wraps one report page as a byte array, built either from raw bytes or by saving an StiPage.
 * GetPage turns the bytes back into a page through StiReportPageHelper.Load.
 */
using Stimulsoft.Report.Components;
namespace Stimulsoft.Server.Objects
{
    public class StiReportPage
    {
        #region Properties
        public byte[] Content { get; set; }
        #endregion

        #region Methods
        public StiPage GetPage()
        {
            return StiReportPageHelper.Load(Content);
        }
        #endregion

        #region Constructors
        public StiReportPage()
        {
        }

        public StiReportPage(byte[] content)
        {
            Content = content;
        }

        public StiReportPage(StiPage page)
        {
            // Save gets true as its second argument here, while the thumbnail constructor uses
            // Save's default.
            Content = StiReportPageHelper.Save(page, true);
        }
        #endregion
    }
}
