/*
 * Base for page elements; GenerateHtml writes each GetCode result into the page body.
 */
namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public abstract class StiAIHtmlElement
    {
        public abstract string GetCode(StiHtmlContentGenerator generator);
    }
}
