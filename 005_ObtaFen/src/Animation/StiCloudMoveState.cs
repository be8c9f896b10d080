namespace ObtaFen.Animation {
    /// <summary>
    /// Move-state for the cloud animation; None means no move in progress.
    /// </summary>
    public enum StiCloudMoveState
    {
        Move,
        Add,
        None,
        /// <summary>A category dragged onto another place of the variables tree (StiMoveVariablesAdorner).</summary>
        Rename
    }
}
