/*
 * A radio button used in the property grid and hidden from designers.
 */
#region Usings
using System.Windows.Controls;
using System.ComponentModel;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class PropertyGridToggleButton : RadioButton
    {
    }
}
