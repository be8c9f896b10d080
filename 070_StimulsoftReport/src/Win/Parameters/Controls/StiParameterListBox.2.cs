/*
 * A list box for parameter controls, hidden from the designer toolbox. It fills its container with
 * no border and leaves item drawing to handlers.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    [ToolboxItem(false)]
    public class StiParameterListBox : StiListBox
    {
        #region Constructors
        public StiParameterListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // With a variable owner-draw mode, each item's height and painting come from
            // MeasureItem and DrawItem handlers.
            DrawMode = DrawMode.OwnerDrawVariable;

            BorderStyle = BorderStyle.None;
            Dock = DockStyle.Fill;
        }
        #endregion
    }
}
