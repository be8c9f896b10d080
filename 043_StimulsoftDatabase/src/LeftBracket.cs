/*
 * An opening bracket for a union group decides which dragged controls it accepts and how a drop
 * regroups the query tree. A subquery button dropped on it either becomes the group's first item
 * or goes to InsertBefore, depending on its position in the flattened tree. Dropped brackets widen
 * or shrink a group at its start or end.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database;

[ToolboxItem(false)]
internal class LeftBracket : Bracket
{
    public LeftBracket(UnionGroup q)
        : base(q)
    {
        Text = "(";
    }

    #region Methods
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            // A right-click release shows the group's left-bracket menu at the cursor and returns
            // before base handling.
            GetPopupMenu().Show(this, this.PointToClient(Control.MousePosition));
            return;
        }

        base.OnMouseUp(e);
    }

    protected override void OnDragOver(DragEventArgs drgevent)
    {
        drgevent.Effect = DragDropEffects.None;

        if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
        {
            LeftBracket q = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));

            // Another left bracket is accepted only from itself, or from a sibling group that sits
            // after this group in the same parent.
            if (q == this || (q.fQuery.ParentQuery == fQuery.ParentQuery && fQuery.ParentQuery.Items.IndexOf(fQuery) < fQuery.ParentQuery.Items.IndexOf(q.fQuery)))
            {
                drgevent.Effect = DragDropEffects.Move;
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
        {
            RightBracket q = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));

            // A right bracket is accepted only when it belongs to this group's parent.
            if (q.fQuery == fQuery.ParentQuery)
            {
                drgevent.Effect = DragDropEffects.Move;
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
        {
            drgevent.Effect = DragDropEffects.Move;
        }

        base.OnDragOver(drgevent);
    }
    #endregion Methods

    protected override ContextMenuStrip GetPopupMenu()
    {
        return fQuery.LeftBracketPopupMenu();
    }

    #region Methods
    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
        {
            int i, j;
            ArrayList l = [];
            UnionButton q = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));

            ((UnionNavBar)Parent).BuildList(l, fQuery.RootQuery);
            // The list holds each group twice, so IndexOf finds this group's opening position.
            i = l.IndexOf(fQuery);
            j = l.IndexOf(q.fUnionSubQuery);
            // Example: in [S1, G, S2, S3, G], dragging S3 gives i = 1 and j = 3, so InsertBefore
            // is called; dragging S1 gives j = 0, so S1 becomes the first item of G.
            if (i < j)
            {
                fQuery.InsertBefore(q.fUnionSubQuery);
            }
            else
            {
                q.fUnionSubQuery.ParentQuery = fQuery;
                // Assigning the parent places the subquery somewhere in Items, so its index is
                // looked up before it is moved to position 0.
                i = fQuery.Items.IndexOf(q.fUnionSubQuery);
                Helpers.IListMove(fQuery.Items, i, 0);
                if (fQuery.RootQuery != null)
                {
                    fQuery.RootQuery.QueryPage.UnionNavBar.ReAlign();
                }
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
        {
            LeftBracket q = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
            if (q == this)
            {
                return;
            }

            // A left bracket of the parent group shrinks the parent from its start by this group;
            // any other left bracket adds this group to the start of its own group.
            if (q.fQuery == fQuery.ParentQuery)
            {
                q.fQuery.RemoveFromBegin(fQuery);
            }
            else
            {
                q.fQuery.AddToBegin(fQuery);
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
        {
            RightBracket q = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));

            if (q.fQuery == fQuery.ParentQuery)
            {
                q.fQuery.RemoveFromEnd(fQuery);
            }
            else
            {
                q.fQuery.AddToEnd(fQuery);
            }
        }

        base.OnDragDrop(drgevent);
    }
    #endregion
}
