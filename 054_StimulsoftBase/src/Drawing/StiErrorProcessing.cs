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
        Null,

        /// <summary>
        /// Returns null when the asked item is missing, so that the caller can try another one
        /// (the image helpers look up a themed image first, then the shared one).
        /// </summary>
        ReturnsNull,

        /// <summary>
        /// Returns null value (another name of Null).
        /// </summary>
        ReturnNull = Null,

        /// <summary>
        /// Returns the blank placeholder image of the asked size.
        /// </summary>
        ReturnErrorImage = 3,

        /// <summary>
        /// The names the designer's calls use: Throw as Exception, None as Null.
        /// </summary>
        Throw = Exception,

        None = Null,

        /// <summary>
        /// The missing item is passed over: null comes back, as with ReturnsNull.
        /// </summary>
        Ignore = ReturnsNull,
        /// <summary>
        /// The name the designer's back stage uses: the missing item is not processed, null comes back.
        /// </summary>
        NoOperated = ReturnsNull,

        /// <summary>
        /// The names the wizards' pictures use: NoProcess as NoOperated (null comes back), Rethrow as Exception.
        /// </summary>
        NoProcess = ReturnsNull,

        Rethrow = Exception
    }
}
