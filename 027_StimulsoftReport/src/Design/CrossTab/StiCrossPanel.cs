/*
 * A panel that is hidden from the designer toolbox and paints itself with double buffering, with
 * all painting done in the paint message to reduce flicker.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.CrossTab
{
    [ToolboxItem(false)]
    internal class StiCrossPanel : Panel
    {
        #region Constructor
        public StiCrossPanel()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }
        #endregion
    }
}
