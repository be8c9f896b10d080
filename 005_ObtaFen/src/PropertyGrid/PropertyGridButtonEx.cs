/*
 * A second sealed Button subclass, also hidden from design-time toolboxes, with no added behavior.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridButtonEx : Button
    {
    }
}
