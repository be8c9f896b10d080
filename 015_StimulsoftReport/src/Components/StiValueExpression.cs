using System.ComponentModel;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the value of a chart series for a data row.
    /// </summary>
    public class StiValueExpression : StiExpression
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
        public StiValueExpression() : this(string.Empty)
        {
        }

        public StiValueExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
