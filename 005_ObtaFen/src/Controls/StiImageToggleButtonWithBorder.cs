using System.Windows.Controls.Primitives;

namespace ObtaFen.Controls
{
    /// <summary>
    /// A toggle button of the shape window's type choice, whose border shows when it is checked (the window's style sets it).
    /// </summary>
    public class StiImageToggleButtonWithBorder : ToggleButton
    {
    }
}
