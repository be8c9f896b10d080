using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.ListBox
{
    /// <summary>
    /// The list box element.
    /// </summary>
    public class StiListBoxElement : StiElement, IStiListBoxElement
    {
    }
}
