using System;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the processing type of the error in the expression.
    /// </summary>
    public enum StiErrorProcessing
    {
        /// <summary>
        /// An exception will be throwed up.
        /// </summary>
        Exception,

        /// <summary>
        /// Returns null value.
        /// </summary>
        Null
    }
}
