/*
 * A closing bracket for a union group accepts drags and regroups the query tree like the opening
 * bracket, mirrored to the group's end. A subquery button whose position lies after the group's
 * closing position becomes the group's last item, and any other is passed to InsertAfter. Dropped
 * brackets widen or shrink a group at its start or end.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database;

[ToolboxItem(false)]
internal class RightBracket : Bracket
{
    public RightBracket(UnionGroup q)
        : base(q)
    {
        Text = ")";
    }

    #region Methods
    protected override void OnMouseUp(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            // A right-click release shows the group's right-bracket menu at the cursor and returns
            // before base handling.
            GetPopupMenu().Show(this, this.PointToClient(Control.MousePosition));
            return;
        }

        base.OnMouseUp(e);
    }

    protected override void OnDragOver(DragEventArgs drgevent)
    {
        drgevent.Effect = DragDropEffects.None;

        if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
        {
            RightBracket q = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));

            // A right bracket is accepted from itself, or from a sibling group placed before this
            // group in the same parent.
            if (q == this || (q.fQuery.ParentQuery == fQuery.ParentQuery && fQuery.ParentQuery.Items.IndexOf(fQuery) > fQuery.ParentQuery.Items.IndexOf(q.fQuery)))
            {
                drgevent.Effect = DragDropEffects.Move;
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
        {
            LeftBracket q = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
            // A left bracket is accepted only when it belongs to this group's parent.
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

    protected override ContextMenuStrip GetPopupMenu()
    {
        return fQuery.RightBracketPopupMenu();
    }

    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
        {
            int i, j;
            ArrayList l = [];
            UnionButton q = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));

            ((UnionNavBar)Parent).BuildList(l, fQuery.RootQuery);
            ((UnionNavBar)Parent).FindQueryBounds(l, fQuery, out j, out i);
            // FindQueryBounds put the opening index in j and the closing index in i; only i is
            // kept, because j is reassigned here to the dragged subquery's position.
            j = l.IndexOf(q.fUnionSubQuery);
            // Example: in [G, S1, G, S2] the closing index is 2; dragging S2 gives j = 3, so S2
            // becomes the last item of G, while dragging S1 gives j = 1 and calls InsertAfter.
            if (i < j)
            {
                q.fUnionSubQuery.ParentQuery = fQuery;
                i = fQuery.Items.IndexOf(q.fUnionSubQuery);
                // Assigning the parent places the subquery in Items, so its current index is found
                // before it is moved to the last slot.
                Helpers.IListMove(fQuery.Items, i, fQuery.Items.Count - 1);
                if (fQuery.RootQuery != null)
                {
                    fQuery.RootQuery.QueryPage.UnionNavBar.ReAlign();
                }
            }
            else
            {
                fQuery.InsertAfter(q.fUnionSubQuery);
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
        {
            LeftBracket q = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));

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
            // Dropping the bracket on itself changes nothing.
            if (q == this)
            {
                return;
            }

            // A right bracket of the parent group shrinks the parent from its end by this group;
            // any other right bracket adds this group to the end of its own group.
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
    #endregion Methods
}
