using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiMouseOverHelper
    /// <summary>
    /// The highlight that is filled over an element while the mouse is over it.
    /// </summary>
    public static class StiMouseOverHelper
    {
        #region Properties
        /// <summary>
        /// A translucent white, so the element's own fill shows through lightened.
        /// </summary>
        public static Color MouseOverColor { get; set; } = Color.FromArgb(80, Color.White);
        #endregion

        #region Methods
        public static StiBrush GetMouseOverBrush()
        {
            return new StiSolidBrush(MouseOverColor);
        }
        #endregion
    }
    #endregion
}
