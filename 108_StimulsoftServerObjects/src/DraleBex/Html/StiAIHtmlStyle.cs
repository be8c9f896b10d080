/*
 * Base for CSS fragments written into the page's style block; GetCode receives the generator and
 * its settings.
 */
namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public abstract class StiAIHtmlStyle
    {
        public abstract string GetCode(StiHtmlContentGenerator generator);
    }
}
