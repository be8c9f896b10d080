using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The list box of the V3 controls that the property grid names (as its ListBox); written here: no
    /// part holds it, and its callers use it as a plain WPF list box.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiFlexibleListBox : ListBox
    {
    }
}
