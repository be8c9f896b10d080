using System.ComponentModel;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A report that a web form holds as a component.
    /// </summary>
    [ToolboxItem(true)]
    public class DorlaRelReport : StiReport
    {
    }
}
