namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Provides data for completion item events.
    /// </summary>
    public sealed class StiCompletionItemEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the completion item involved in the event.
        /// </summary>
        public StiCompletionItem Item { get; }

        /// <summary>
        /// The item is stored as passed, with no null check, so handlers may receive a null Item.
        /// </summary>
        public StiCompletionItemEventArgs(StiCompletionItem item)
        {
            Item = item;
        }
    }
}
