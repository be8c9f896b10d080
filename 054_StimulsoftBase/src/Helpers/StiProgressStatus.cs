namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Describes status of component StiProgress.
    /// </summary>
    public enum StiProgressStatus
    {
        /// <summary>
        /// Status is not set.
        /// </summary>
        None,

        /// <summary>
        /// Status hidden.
        /// </summary>
        Hiden,

        /// <summary>
        /// Status progress not in percents.
        /// </summary>
        Short,

        /// <summary>
        /// Status progress in percents.
        /// </summary>
        Long
    }
}
