using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Image
{
    /// <summary>
    /// The image element.
    /// </summary>
    public class StiImageElement : StiElement, IStiImageElement
    {
    }
}
