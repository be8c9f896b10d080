namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for a processor.
    /// </summary>
    public interface IStiProcessor
    {
        /// <summary>
        /// Starts a processor.
        /// </summary>
        void Start();

        /// <summary>
        /// Pauses a processor.
        /// </summary>
        void Pause();

        /// <summary>
        /// Continues a processor.
        /// </summary>
        void Continue();

        /// <summary>
        /// Stops a processor.
        /// </summary>
        void Stop();

        /// <summary>
        /// Breaks a processor.
        /// </summary>
        void Break();

        /// <summary>
        /// Returns information about a processor.
        /// </summary>
        StiProcessorInfo GetProcessorInfo();

        /// <summary>
        /// Gets a processor name.
        /// </summary>
        string ProcessorName { get; }

        /// <summary>
        /// Gets or sets a processor status.
        /// </summary>
        StiProcessorStatus ProcessorStatus { get; set; }
    }
}
