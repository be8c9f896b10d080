namespace Stimulsoft.Report.WpfDesign.Animation
{
    /// <summary>
    /// Describes the type of Movement method for the WPF Components.
    /// </summary>
    public enum StiWpfMoveState
    {
        /// <summary>
        /// Move.
        /// </summary>
        Move,
        /// <summary>
        /// Add.
        /// </summary>
        Add,
        /// <summary>
        /// None.
        /// </summary>
        None,
        /// <summary>
        /// A variable moved onto a category (it goes into that category).
        /// </summary>
        MoveCategory
    }
}
