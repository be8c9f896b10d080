using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The text box of a row that edits several sizes at once ("left;top;right;bottom").
    /// </summary>
    public class PropertyGridSizeTextBox : TextBox
    {
    }
}
