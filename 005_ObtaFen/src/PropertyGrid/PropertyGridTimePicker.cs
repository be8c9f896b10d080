/*
 * A time picker used in the property grid and hidden from designers.
 */
using System.ComponentModel;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridTimePicker : Stimulsoft.Report.Wpf.ControlsV2.TimePicker
    {
    }
}
