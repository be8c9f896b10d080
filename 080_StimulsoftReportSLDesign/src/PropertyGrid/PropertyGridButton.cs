using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The button of a property grid row (the "..." that opens a row's editor).
    /// </summary>
    public class PropertyGridButton : Button
    {
    }
}
