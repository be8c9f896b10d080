namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the type of Indic Repha Mode.
    /// </summary>
    internal enum StiIndicRephMode
    {
        /// <summary>
        /// No repha mode.
        /// </summary>
        None,

        /// <summary>
        /// Implicit repha mode.
        /// </summary>
        Implicit,

        /// <summary>
        /// Explicit repha mode.
        /// </summary>
        Explicit,

        /// <summary>
        /// Logical repha mode.
        /// </summary>
        LogicalRepha
    }
}
