namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Reads the text of a text component as SetTextInternal (StiSimpleText) sets it: the text of its
    /// expression, as the rendered document holds it.
    /// </summary>
    public static class IStiTextExtensions
    {
        public static string GetTextInternal(this IStiText text)
        {
            return text?.Text?.Value;
        }
    }
}
