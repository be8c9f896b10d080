namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Interface describes an object that supports the  property PrintIfDetailEmpty.
    /// </summary>
    public interface IStiPrintIfDetailEmpty
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the object is printed if its detail is empty.
        /// </summary>
        bool PrintIfDetailEmpty { get; set; }
        #endregion
    }
}
