using System.ComponentModel;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the image data of an image component.
    /// </summary>
    public class StiImageDataExpression : StiExpression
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

        #region Methods
        /// <summary>
        /// Returns the default event of this expression.
        /// </summary>
        public override StiEvent GetDefaultEvent()
        {
            return new StiGetImageDataEvent();
        }
        #endregion

        #region this
        public StiImageDataExpression() : this(string.Empty)
        {
        }

        public StiImageDataExpression(string value) : base(value)
        {
        }
        #endregion
    }
}
