#region Using
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Carries one message that the report wrote while it was rendered (StiReport.ReportRenderingMessages).
    /// It is made by StiCheckHelper from the rendered report and checks nothing itself.
    /// </summary>
    public class StiReportRenderingMessageCheck : StiCheck
    {
        #region Properties
        /// <summary>
        /// The text of the rendering message.
        /// </summary>
        public string Message { get; set; }
        #endregion

        #region Properties.Override
        public override string ShortMessage => StiLocalizationExt.Get("CheckReport", "StiReportRenderingMessageCheckShort");

        public override string LongMessage => Message;

        public override StiCheckStatus Status => StiCheckStatus.ReportRenderingMessage;

        public override StiCheckObjectType ObjectType => StiCheckObjectType.Report;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Rendering messages are not found by checking; the check never reports a problem.
        /// </summary>
        public override object ProcessCheck(StiReport report, object obj)
        {
            return null;
        }
        #endregion
    }
}
