using System.ComponentModel;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the bookmark of a component.
    /// </summary>
    public class StiBookmarkExpression : StiExpression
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
            return new StiGetBookmarkEvent();
        }
        #endregion

        #region this
        public StiBookmarkExpression() : this(string.Empty)
        {
        }

        public StiBookmarkExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
