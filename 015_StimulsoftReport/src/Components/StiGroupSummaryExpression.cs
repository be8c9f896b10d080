using System.ComponentModel;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression whose summary sorts the groups of a group header band.
    /// </summary>
    public class StiGroupSummaryExpression : StiExpression
    {
        #region Properties
        /// <summary>
        /// Gets value which indicates that the format for value of expression will be applied after the calculation of expression.
        /// </summary>
        [Browsable(false)]
        public override bool ApplyFormat => false;

        /// <summary>
        /// Gets value which indicates that the expression is converted fully.
        /// </summary>
        public override bool FullConvert => true;
        #endregion

        #region this
        public StiGroupSummaryExpression() : this(string.Empty)
        {
        }

        public StiGroupSummaryExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
