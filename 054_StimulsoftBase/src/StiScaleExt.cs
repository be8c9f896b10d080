namespace Stimulsoft.Base
{
    /// <summary>
    /// Scales sizes of the user interface written as numbers, as in 10.I().
    /// </summary>
    public static class StiScaleExt
    {
        #region Methods
        /// <summary>
        /// Returns the value multiplied by the scale factor, rounded, as StiScale.I does.
        /// </summary>
        public static int I(this int value)
        {
            return StiScale.I(value);
        }
        #endregion
    }
}
