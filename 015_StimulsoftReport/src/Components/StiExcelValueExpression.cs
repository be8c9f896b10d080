using System.ComponentModel;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the value of a text component exported to Excel.
    /// </summary>
    public class StiExcelValueExpression : StiExpression
    {
        #region Properties
        /// <summary>
        /// Gets value which indicates that the format for value of expression will be applied after the calculation of expression.
        /// </summary>
        [Browsable(false)]
        public override bool ApplyFormat => true;

        /// <summary>
        /// Gets value which indicates that the expression is converted fully.
        /// </summary>
        public override bool FullConvert => false;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the default event of this expression.
        /// </summary>
        public override StiEvent GetDefaultEvent()
        {
            return new StiGetExcelValueEvent();
        }
        #endregion

        #region this
        public StiExcelValueExpression() : this(string.Empty)
        {
        }

        public StiExcelValueExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
