namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer
{
    /// <summary>
    /// The state of the HTML tags (font, colours, styles) that a run of the HTML parser was drawn in. A run
    /// (StiRune) keeps it; the text renderer of the base layer holds the tags' state while it lays out the
    /// text, so nothing reads it here.
    /// </summary>
    internal class StiHtmlTagsState
    {
    }
}
