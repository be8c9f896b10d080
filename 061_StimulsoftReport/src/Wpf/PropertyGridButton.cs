using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The "..." button of a property row that opens the property's editor window (the chart's series, conditions,
    /// filters and constant lines rows of the WPF designers): the V2 property grid button.
    /// </summary>
    [DesignTimeVisible(false)]
    public class PropertyGridButton : ControlsV2.PropertyGridButtonV1
    {
    }
}
