using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// An item of a property grid row's drop-down list; its Tag holds the value it stands for.
    /// </summary>
    public class PropertyGridComboBoxItem : ComboBoxItem
    {
    }
}
