namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the caps used at the end of lines drawn with a pen.
    /// </summary>
    public enum StiCapStyle
    {
        /// <summary>
        /// No line cap.
        /// </summary>
        None = 0,

        /// <summary>
        /// Arrow line cap.
        /// </summary>
        Arrow = 1,

        /// <summary>
        /// Open arrow line cap.
        /// </summary>
        Open = 2,

        /// <summary>
        /// Stealth line cap.
        /// </summary>
        Stealth = 3,

        /// <summary>
        /// Diamond line cap.
        /// </summary>
        Diamond = 4,

        /// <summary>
        /// Square line cap.
        /// </summary>
        Square = 5,

        /// <summary>
        /// Oval line cap.
        /// </summary>
        Oval = 6,
    }
}
