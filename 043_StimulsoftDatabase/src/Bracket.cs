/*
 * A bold, fixed-size label marks one side of a parenthesized union group held in fQuery, and it
 * can be dragged between the navigation bar's controls. A press records a drag-threshold box
 * around the cursor. A left-button move that leaves that box starts a move drag that carries the
 * bracket itself, and a release clears the box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database;

[ToolboxItem(false)]
internal class Bracket : Label
{
    #region Fields
    internal UnionGroup fQuery;
    #endregion

    public Bracket(UnionGroup q)
    {
        fQuery = q;
        TextAlign = ContentAlignment.MiddleLeft;
        Width = 10;
        Font = new Font("Arial", 11, FontStyle.Bold);
        AllowDrop = true;

        this.SetStyle(ControlStyles.Selectable, false);
        this.SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);
        this.SetStyle(ControlStyles.StandardClick, false);
    }

    Rectangle dragBoxFromMouseDown;

    protected override void OnMouseDown(MouseEventArgs e)
    {
        Size dragSize = SystemInformation.DragSize;
        // With a 4 by 4 drag size, a press at (5, 20) gives a box from (3, 18) to (7, 22).
        dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
        base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        dragBoxFromMouseDown = Rectangle.Empty;
        base.OnMouseUp(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
        {
            // The field starts as Rectangle.Empty, so no drag begins until a press has set it.
            if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                DoDragDrop(this, DragDropEffects.Move);
            }
        }

        base.OnMouseMove(e);
    }

    protected virtual ContextMenuStrip GetPopupMenu()
    {
        return fQuery.GetPopupMenu();
    }

    public void ReAlign()
    {
        Parent.PerformLayout();
    }
}
