/*
 * Callback that receives a WPF StackPanel passed in as expander content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid {
    public delegate void PropertyGridV2ExpanderMethod(StackPanel expanderContent);
}
