using System.ComponentModel;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the pointer of a component (the entry of a table of contents that the component marks).
    /// </summary>
    public class StiPointerExpression : StiExpression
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
            return new StiGetPointerEvent();
        }
        #endregion

        #region this
        public StiPointerExpression() : this(string.Empty)
        {
        }

        public StiPointerExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
