using System.ComponentModel;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the expression which calculates the code of a bar code component.
    /// </summary>
    public class StiBarCodeExpression : StiExpression
    {
        #region Properties
        /// <summary>
        /// Gets value which indicates that the format for value of expression will be applied after the calculation of expression.
        /// </summary>
        [Browsable(false)]
        public override bool ApplyFormat => false;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the default event of this expression.
        /// </summary>
        public override StiEvent GetDefaultEvent()
        {
            return new StiGetBarCodeEvent();
        }
        #endregion

        #region this
        public StiBarCodeExpression() : this(string.Empty)
        {
        }

        public StiBarCodeExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
