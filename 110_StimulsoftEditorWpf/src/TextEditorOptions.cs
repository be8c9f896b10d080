namespace Stimulsoft.Editor.Wpf
{
    /// <summary>
    /// The editing options of an editor: the indentation that the indentation strategies insert.
    /// </summary>
    public class TextEditorOptions
    {
        public int IndentationSize { get; set; } = 4;

        public bool ConvertTabsToSpaces { get; set; }

        /// <summary>
        /// One level of indentation: a tab, or IndentationSize spaces where tabs are converted.
        /// </summary>
        public string IndentationString => ConvertTabsToSpaces ? new string(' ', IndentationSize) : "\t";
    }
}
