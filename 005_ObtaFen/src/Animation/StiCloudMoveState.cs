namespace ObtaFen.Animation {
    /// <summary>
    /// Move-state for the cloud animation; None means no move in progress.
    /// </summary>
    public enum StiCloudMoveState
    {
        Move,
        Add,
        None
    }
}
