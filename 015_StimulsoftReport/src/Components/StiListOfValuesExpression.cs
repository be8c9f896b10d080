using System.ComponentModel;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the list of values of a chart series.
    /// </summary>
    public class StiListOfValuesExpression : StiExpression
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
        public StiListOfValuesExpression() : this(string.Empty)
        {
        }

        public StiListOfValuesExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
