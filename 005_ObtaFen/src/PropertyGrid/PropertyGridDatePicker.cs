/*
 * Sealed subclass of the DatePicker from Stimulsoft.Report.Wpf.ControlsV2, with no added behavior.
 */
using System.ComponentModel;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridDatePicker : DatePicker
    {
    }
}
