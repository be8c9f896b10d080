/*
 * ComboBoxItem subclass with no added behavior; PropertyGridComboBox generates these as item
 * containers.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridComboBoxItem : ComboBoxItem
    {
    }
}
