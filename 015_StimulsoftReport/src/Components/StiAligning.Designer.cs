namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Specifies align.
    /// </summary>
    public enum StiAligning
    {
        /// <summary>
        /// Specifies left alignment.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Specifies center alignment.
        /// </summary>
        Center = 1,

        /// <summary>
        /// Specifies right alignment.
        /// </summary>
        Right = 2,

        /// <summary>
        /// Specifies top alignment.
        /// </summary>
        Top = 3,

        /// <summary>
        /// Specifies middle alignment.
        /// </summary>
        Middle = 4,

        /// <summary>
        /// Specifies bottom alignment.
        /// </summary>
        Bottom = 5
    }
}
