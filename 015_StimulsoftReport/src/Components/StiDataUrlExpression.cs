using System.ComponentModel;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the URL of the data of a rich text component.
    /// </summary>
    public class StiDataUrlExpression : StiExpression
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
        public override bool FullConvert => false;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the default event of this expression.
        /// </summary>
        public override StiEvent GetDefaultEvent()
        {
            return new StiGetDataUrlEvent();
        }
        #endregion

        #region this
        public StiDataUrlExpression() : this(string.Empty)
        {
        }

        public StiDataUrlExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
