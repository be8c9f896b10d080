/*
 * Sealed Button subclass hidden from design-time toolboxes; adds no behavior of its own.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridButton : Button
    {
    }
}
