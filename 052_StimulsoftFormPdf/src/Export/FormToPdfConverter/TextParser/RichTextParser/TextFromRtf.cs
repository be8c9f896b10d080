namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.RichTextParser
{
    /// <summary>
    /// A piece of the plain text of a rich text.
    /// </summary>
    internal class TextFromRtf
    {
        internal string Text;
    }
}
