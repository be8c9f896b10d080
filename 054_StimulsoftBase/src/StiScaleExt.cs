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

        /// <summary>
        /// Returns the rectangle with its location and size scaled as StiScale.I does.
        /// </summary>
        public static System.Drawing.Rectangle I(this System.Drawing.Rectangle rect)
        {
            return new System.Drawing.Rectangle(StiScale.I(rect.X), StiScale.I(rect.Y), StiScale.I(rect.Width), StiScale.I(rect.Height));
        }
        #endregion
    }
}
