/*
 * Plain data holder for one mailing outcome: an index, the recipient, the subject and two result
 * texts.
 */
namespace Stimulsoft.Server
{
    internal class StiMailingsResult
    {
        #region Properties

        public int Index { get; set; }

        public string MessageTo { get; set; }

        public string MessageSubject { get; set; }

        public string ReportResult { get; set; }

        public string MessageResult { get; set; }

        #endregion
    }
}
