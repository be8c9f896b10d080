#region using
using Stimulsoft.Base.Services;
#endregion

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// The base of the bar code types that a bar code component draws; each type gives its own sample code
    /// and its own module width and height.
    /// </summary>
    public abstract class StiBarCodeTypeService : StiService
    {
        #region Properties
        /// <summary>
        /// Gets the code that a new bar code of this type shows.
        /// </summary>
        public abstract string DefaultCodeValue { get; }

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code.
        /// </summary>
        public abstract double Module { get; set; }

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        public abstract double Height { get; set; }
        #endregion
    }
}
