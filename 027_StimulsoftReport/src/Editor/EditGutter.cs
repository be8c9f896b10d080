namespace Stimulsoft.Editor
{
    /// <summary>
    /// The gutter of a SyntaxEdit box: the strip of line numbers beside its text.
    /// </summary>
    public class EditGutter
    {
        /// <summary>
        /// Gets or sets whether the gutter is shown.
        /// </summary>
        public bool Visible { get; set; } = true;
    }
}
