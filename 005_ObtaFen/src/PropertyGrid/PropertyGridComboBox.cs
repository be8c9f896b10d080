/*
 * ComboBox that generates PropertyGridComboBoxItem containers instead of plain ComboBoxItem ones
 * for its items.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridComboBox : ComboBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new PropertyGridComboBoxItem();
        }
    }
}
