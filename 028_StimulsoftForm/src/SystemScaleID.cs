namespace Stimulsoft.Form {
    /// <summary>
    /// The order of scale of the system.
    /// </summary>
    public enum SystemScaleID {
        /// <summary>
        /// 100% scale.
        /// </summary>
        x1,

        /// <summary>
        /// 200% scale.
        /// </summary>
        x2,

        /// <summary>
        /// 300% scale.
        /// </summary>
        x3,

        /// <summary>
        /// 400% scale.
        /// </summary>
        x4
    }
}
