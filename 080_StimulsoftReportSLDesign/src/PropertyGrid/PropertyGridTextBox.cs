using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The text box of a property grid row (the grid's own type, so that its theme can style it apart).
    /// </summary>
    public class PropertyGridTextBox : TextBox
    {
    }
}
