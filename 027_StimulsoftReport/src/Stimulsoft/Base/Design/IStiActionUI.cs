using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// An object of the property grid that stands for an action of a dashboard element; the
    /// editors reach the report through its element.
    /// </summary>
    public interface IStiActionUI
    {
        IStiElement Element { get; }
    }
}
