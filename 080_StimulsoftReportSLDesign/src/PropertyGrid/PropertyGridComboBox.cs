using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The drop-down list of a property grid row; its items are PropertyGridComboBoxItem.
    /// </summary>
    public class PropertyGridComboBox : ComboBox
    {
    }
}
