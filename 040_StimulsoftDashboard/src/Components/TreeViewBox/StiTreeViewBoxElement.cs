using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.TreeViewBox
{
    /// <summary>
    /// The tree view box element.
    /// </summary>
    public class StiTreeViewBoxElement : StiElement, IStiTreeViewBoxElement
    {
    }
}
