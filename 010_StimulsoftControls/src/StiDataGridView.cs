using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// The grid of the program's forms (the query builder's criteria list, the data views).
    /// </summary>
    [ToolboxItem(false)]
    public class StiDataGridView : DataGridView
    {
    }
}
