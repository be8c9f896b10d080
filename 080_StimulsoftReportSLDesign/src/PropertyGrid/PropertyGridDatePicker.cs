using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The date picker of a property grid row.
    /// </summary>
    public class PropertyGridDatePicker : DatePicker
    {
    }
}
