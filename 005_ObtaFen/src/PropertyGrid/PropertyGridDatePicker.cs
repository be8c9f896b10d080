using System.ComponentModel;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Empty subclass of the Stimulsoft.Report.Wpf DatePicker, kept as its own type for styling.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class PropertyGridDatePicker : DatePicker
    {
    }
}
