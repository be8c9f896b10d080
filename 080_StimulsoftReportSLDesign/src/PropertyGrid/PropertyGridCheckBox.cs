using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The check box of a property grid row: the SL two-state check box (bool IsChecked, CheckedChanged).
    /// </summary>
    public class PropertyGridCheckBox : StiCheckBox
    {
    }
}
