namespace Stimulsoft.Form.Web
{
    /// <summary>
    /// The answer of the forms' request service: its content (bytes of a file, or an object written as JSON)
    /// and the content's type.
    /// </summary>
    public class DorlaRelFormResult
    {
        public object Content { get; set; }

        public string ContentType { get; set; }
    }
}
