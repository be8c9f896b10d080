/*
 * Declares a sealed ToolStripMenuItem subclass, hidden from the toolbox, whose only member is a
 * parameterless constructor that calls the base one.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public sealed class StiScaledToolStripMenuitem : ToolStripMenuItem
    {
        #region Constructors

        public StiScaledToolStripMenuitem() : base()
        {
        }

        #endregion
    }
}
