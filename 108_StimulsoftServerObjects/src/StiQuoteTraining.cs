using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Details of a quote training request; the creation time is set when the object is built.
    /// </summary>
    public class StiQuoteTraining
    {
        #region Properties

        /// <summary>
        /// Date of a quote training.>
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Time zone of a quote training.>
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// Contacts list of a quote training.>
        /// </summary>
        public string Participants { get; set; }

        /// <summary>
        /// Skill of a quote training.>
        /// </summary>
        public string Skill { get; set; }

        /// <summary>
        /// Description of a quote training.>
        /// </summary>
        public string Description { get; set; }

        #endregion

        #region Ctor

        /// <summary>
        /// Creates a new instance of the StiQuoteTraining object.>
        /// </summary>
        public StiQuoteTraining()
        {
            // Uses UTC, unlike StiReportHotPageRequest, which uses local time.
            Created = DateTime.UtcNow;
        }

        #endregion
    }
}
