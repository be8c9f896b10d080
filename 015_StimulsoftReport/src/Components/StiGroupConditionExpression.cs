using System.ComponentModel;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the condition of a group header band.
    /// </summary>
    public class StiGroupConditionExpression : StiExpression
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
        public StiGroupConditionExpression() : this(string.Empty)
        {
        }

        public StiGroupConditionExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
