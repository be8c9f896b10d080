/*
 * ToggleButton subclass with no added behavior, hidden from design-time toolboxes.
 */
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridCheckedButton : ToggleButton
    {
    }
}
