/*
 * A button-style radio control stands for one union subquery, held in fUnionSubQuery, on the
 * navigation bar. A click makes its subquery the root's active one, a double-click raises the
 * subquery's edit event, and a right-click shows its menu. A press checks the button and stores
 * the press point. A left-button move of more than four pixels then starts a drag that carries the
 * button, and a release sets the stored X to -10 to stop further drags. Dropped buttons reorder
 * subqueries, and dropped brackets move group bounds around this subquery.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Database;

[ToolboxItem(false)]
internal class UnionButton : StiRadioButton
{
    #region Fields
    internal UnionSubQuery fUnionSubQuery;

    /// <summary>
    /// Press position used as the drag origin; an X of -10 means no press is active.
    /// </summary>
    Point fDownPos;
    #endregion

    #region Methods
    protected override void OnParentChanged(EventArgs e)
    {
        base.OnParentChanged(e);
    }
    #endregion

    public UnionButton(UnionSubQuery usq)
    {
        fUnionSubQuery = usq;
        Appearance = Appearance.Button;

        AutoSize = false;
        TextAlign = ContentAlignment.MiddleCenter;
        Width = StiScaleUI.I(24);
        Height = StiScaleUI.I(24);
        Text = "Q";
        Font = new Font("Arial", 11, FontStyle.Bold);

        AllowDrop = true;

        this.SetStyle(ControlStyles.Selectable, false);
        this.SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);
        this.SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
    }
    #region Methods
    protected override void OnClick(EventArgs e)
    {
        // Set ActiveQuery property at root QueryBase
        fUnionSubQuery.RootQuery.ActiveUnionSubquery = fUnionSubQuery;

        base.OnClick(e);
    }

    protected override void OnDoubleClick(EventArgs e)
    {
        fUnionSubQuery.OnEditPropsEvent(this, System.EventArgs.Empty);
        base.OnDoubleClick(e);
    }

    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
        {
            int i, j;
            ArrayList l = [];
            UnionButton q = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));

            ((UnionNavBar)Parent).BuildList(l, fUnionSubQuery.RootQuery);
            // Both positions come from the same depth-first order that the bar lays out left to
            // right, so a smaller index means further left.
            i = l.IndexOf(fUnionSubQuery);
            j = l.IndexOf(q.fUnionSubQuery);
            // Example: for [S1, S2, S3], dropping S3 on S1 gives i = 0 and j = 2 and calls
            // InsertBefore; dropping S1 on S3 gives i = 2 and j = 0 and calls InsertAfter.
            if (i < j)
            {
                fUnionSubQuery.InsertBefore(q.fUnionSubQuery);
            }
            else
            {
                fUnionSubQuery.InsertAfter(q.fUnionSubQuery);
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
        {
            LeftBracket q = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));

            // A left bracket of this subquery's own group shrinks that group from its start by
            // this subquery; a left bracket of another group adds this subquery to that group's
            // start.
            if (q.fQuery == fUnionSubQuery.ParentQuery)
            {
                q.fQuery.RemoveFromBegin(fUnionSubQuery);
            }
            else
            {
                q.fQuery.AddToBegin(fUnionSubQuery);
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
        {
            RightBracket q = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));

            // The same rule applies at the group's end for right brackets.
            if (q.fQuery == fUnionSubQuery.ParentQuery)
            {
                q.fQuery.RemoveFromEnd(fUnionSubQuery);
            }
            else
            {
                q.fQuery.AddToEnd(fUnionSubQuery);
            }
        }

        base.OnDragDrop(drgevent);
    }

    protected override void OnDragOver(DragEventArgs drgevent)
    {
        drgevent.Effect = DragDropEffects.None;

        if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
        {
            drgevent.Effect = DragDropEffects.Move;
        }
        else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
        {
            LeftBracket q = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
            // A left bracket is accepted from the parent group, or from a sibling group placed
            // after this subquery in the same parent.
            if (q.fQuery == fUnionSubQuery.ParentQuery || (q.fQuery.ParentQuery == fUnionSubQuery.ParentQuery && fUnionSubQuery.ParentQuery.Items.IndexOf(fUnionSubQuery) < fUnionSubQuery.ParentQuery.Items.IndexOf(q.fQuery)))
            {
                drgevent.Effect = DragDropEffects.Move;
            }
        }
        else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
        {
            RightBracket q = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
            // A right bracket is accepted from the parent group, or from a sibling group placed
            // before this subquery in the same parent.
            if (q.fQuery == fUnionSubQuery.ParentQuery || (q.fQuery.ParentQuery == fUnionSubQuery.ParentQuery && fUnionSubQuery.ParentQuery.Items.IndexOf(fUnionSubQuery) > fUnionSubQuery.ParentQuery.Items.IndexOf(q.fQuery)))
            {
                drgevent.Effect = DragDropEffects.Move;
            }
        }

        base.OnDragOver(drgevent);
    }

    protected override void OnMouseDown(MouseEventArgs mevent)
    {
        // Checking on press satisfies the Checked test in OnMouseMove, so a drag can start even
        // from a button that was unchecked.
        Checked = true;
        fDownPos.X = mevent.X;
        fDownPos.Y = mevent.Y;

        base.OnMouseDown(mevent);
    }

    protected override void OnMouseMove(MouseEventArgs mevent)
    {
        if (fDownPos.X != -10)
        {
            if (Checked)
            {
                if (mevent.Button == MouseButtons.Left)
                {
                    // Example: after a press at (10, 10), a move to (15, 11) starts a drag because
                    // 5 exceeds 4, but a move to (14, 14) does not.
                    if (Math.Abs(mevent.X - fDownPos.X) > 4 || Math.Abs(mevent.Y - fDownPos.Y) > 4)
                    {
                        DoDragDrop(this, DragDropEffects.Move);
                    }
                }
            }
        }

        base.OnMouseMove(mevent);
    }

    protected override void OnMouseUp(MouseEventArgs mevent)
    {
        // Setting X to -10 stops moves that follow a release from starting a drag.
        fDownPos.X = -10;

        if (mevent.Button == MouseButtons.Right)
        {
            // A right-click shows the subquery menu at the cursor and returns before base
            // handling.
            GetPopupMenu().Show(this, PointToClient(Control.MousePosition));
            return;
        }

        base.OnMouseUp(mevent);
    }

    public void ReAlign()
    {
        if (Parent != null)
        {
            Parent.PerformLayout();
        }
    }

    protected ContextMenuStrip GetPopupMenu()
    {
        return fUnionSubQuery.GetPopupMenu();
    }
    #endregion
}
