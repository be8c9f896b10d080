using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Text
{
    /// <summary>
    /// The text element.
    /// </summary>
    public class StiTextElement : StiElement, IStiTextElement
    {
    }
}
