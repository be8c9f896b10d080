/*
 * A menu item type whose image StiScaledToolStripRenderer does not draw.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public sealed class StiScaledToolStripMenuItem : ToolStripMenuItem
    {
    }
}
