namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the dock mode of the dock menu.
    /// </summary>
    public enum StiTextDockMode
    {
        /// <summary>
        /// Specifies the top location of the dock menu.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Specifies the bottom location of the dock menu.
        /// </summary>
        Bottom,

        /// <summary>
        /// Specifies the left location of the dock menu.
        /// </summary>
        Left,

        /// <summary>
        /// Specifies the right location of the dock menu.
        /// </summary>
        Right,
    }
}
