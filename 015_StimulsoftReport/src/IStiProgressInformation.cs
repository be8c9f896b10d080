namespace Stimulsoft.Report
{
    /// <summary>
    /// Shows the progress of a long work (loading, printing, exporting) in the user interface that
    /// runs it; the work asks IsBreaked to learn that the user stopped it.
    /// </summary>
    public interface IStiProgressInformation
    {
        /// <summary>
        /// Gets or sets whether the user stopped the work.
        /// </summary>
        bool IsBreaked { get; set; }

        /// <summary>
        /// Gets or sets whether the progress runs without a known end.
        /// </summary>
        bool IsMarquee { get; set; }

        void Start(string title);

        void Close();
    }
}
