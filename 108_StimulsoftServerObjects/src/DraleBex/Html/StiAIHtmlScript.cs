/*
 * Base for script fragments; GenerateHtml writes each GetCode result into one script block.
 */
namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public abstract class StiAIHtmlScript
    {
        public abstract string GetCode();
    }
}
