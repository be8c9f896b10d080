namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A template that the designer saves. The handler answers with an error text, or an error code (-1: none, the
    /// client's message of success), and may ask that the (changed) template is sent back to the client.
    /// </summary>
    public class StiSaveReportEventArgs : StiReportDataEventArgs
    {
        public string ErrorString { get; set; }

        public int ErrorCode { get; set; } = -1;

        public bool SendReportToClient { get; set; }

        public StiSaveReportEventArgs(StiRequestParams requestParams, StiReport report)
            : base(requestParams, report)
        {
        }
    }

    public delegate void StiSaveReportEventHandler(object sender, StiSaveReportEventArgs e);
}
