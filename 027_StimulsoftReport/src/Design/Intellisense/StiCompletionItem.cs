namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Represents a completion item shown in the autocompletion list.
    /// </summary>
    public sealed class StiCompletionItem
    {
        /// <summary>
        /// Gets the text displayed in the completion list.
        /// </summary>
        public string DisplayText { get; }

        /// <summary>
        /// Gets the text inserted into the editor when the item is selected.
        /// </summary>
        public string InsertText { get; }

        /// <summary>
        /// Gets the kind of item.
        /// </summary>
        public StiCompletionItemKind Kind { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets the return type.
        /// </summary>
        public string ReturnType { get; }

        /// <summary>
        /// Gets the Image, if such exists.
        /// </summary>
        public System.Drawing.Image Image { get; }

        /// <summary>
        /// Gets whether this item is a code snippet template.
        /// </summary>
        public bool IsSnippet { get; }

        /// <summary>
        /// Gets the category of this item.
        /// </summary>
        public StiCompletionCategory Category { get; }

        /// <summary>
        /// Only display text, insert text and kind are required; the other values default to null,
        /// false or StiCompletionCategory.None. Values are stored as given with no null checks, so
        /// a consumer may receive null for any string or the image.
        /// </summary>
        public StiCompletionItem(string displayText, string insertText, StiCompletionItemKind kind, string description = null, string returnType = null, System.Drawing.Image image = null, bool isSnippet = false, StiCompletionCategory category = StiCompletionCategory.None)
        {
            // Display and insert text are kept apart, so the list can show one label while
            // inserting different text.
            DisplayText = displayText;
            InsertText = insertText;
            Kind = kind;
            Description = description;
            ReturnType = returnType;
            // The image reference is stored as passed.
            Image = image;
            IsSnippet = isSnippet;
            Category = category;
        }
    }
}
