/*
 * A 16-pixel picture box shows and edits the union operator of the QueryBase owner passed in.
 * Painting draws the syntax provider's image for the operator stored in the owner's AST, and falls
 * back to a fill in the control colour. Any mouse release opens a menu built from the provider's
 * operator list, whose items call the owner's SetUnionOperatorEvent. The Operator and All
 * properties hold local values that UpdateContent turns into the label and the tooltip.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Stimulsoft.Database;

[ToolboxItem(false)]
internal class UnionOperator : PictureBox
{
    #region Fields
    QueryBase fQueryBase;

    string fUnionOperator;
    bool fAll;
    #endregion

    #region Properties
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Operator
    {
        get
        {
            return fUnionOperator;
        }
        set
        {
            SetUnionOperator(value);
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool All
    {
        get
        {
            return fAll;
        }
        set
        {
            SetAll(value);
        }
    }
    #endregion

    public UnionOperator(ControlOwner AOwner)
    {
        Width = 16;
        Height = 16;
        fUnionOperator = "union";
        SizeMode = PictureBoxSizeMode.CenterImage;
        fAll = false;

        // The owner must be a QueryBase, or the cast throws.
        fQueryBase = (QueryBase)AOwner;

        Font = new System.Drawing.Font("Arial", 13, FontStyle.Bold);
        UpdateContent();
    }

    #region Methods
    protected override void OnPaint(PaintEventArgs pe)
    {
        System.Drawing.Image im;
        // Without a syntax provider no image is looked up, and the box is filled with the control
        // colour.
        if (fQueryBase.QueryBuilder.SyntaxProvider != null)
        {
            string unionOp = fQueryBase.astQueryBase.SimpleUnionOperator;
            im = fQueryBase.QueryBuilder.SyntaxProvider.GetUnionOperatorImage(unionOp);
        }
        else
        {
            im = null;
        }

        if (im != null)
        {
            GraphicsUnit gu = GraphicsUnit.World;
            // The image is drawn at the bounds it reports in world units.
            RectangleF rct = im.GetBounds(ref gu);
            pe.Graphics.DrawImage(im, rct);
        }
        else
        {
            pe.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
        }

        base.OnPaint(pe);
    }


    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        base.OnDragDrop(drgevent);
    }

    protected override void OnDragOver(DragEventArgs drgevent)
    {
        // Every drag is refused, so nothing can be dropped on an operator.
        drgevent.Effect = DragDropEffects.None;
        base.OnDragOver(drgevent);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        // A release of any mouse button opens the menu at the click point and then repaints.
        GetPopupMenu().Show(this, new Point(e.X, e.Y));
        Invalidate();
        base.OnMouseUp(e);
    }

    private void SetAll(bool Value)
    {
        // Only a real change rebuilds the content and asks the parent to lay out again.
        if (fAll != Value)
        {
            fAll = Value;
            UpdateContent();
            ReAlign();
            Invalidate();
        }
    }

    private void SetUnionOperator(string Value)
    {
        if (fUnionOperator != Value)
        {
            // An empty value resets the operator to union; UpdateContent must be called for the
            // label and tooltip to follow.
            if (Value != "")
            {
                fUnionOperator = Value;
            }
            else
            {
                fUnionOperator = "union";
            }
        }
    }

    public void UpdateContent()
    {
        // The label is the lowercased second character, plus "a" when All is set, so union gives
        // n, or na with All; the operator needs at least two characters.
        string s = char.ToLower(fUnionOperator[1]).ToString();
        if (All)
        {
            s += "a";
        }

        Text = s;

        // The tooltip shows the whole lowercased operator, for example union all.
        s = fUnionOperator.ToLower(CultureInfo.InvariantCulture);
        if (All)
        {
            s += " all";
        }

        ToolTip fToolTip1 = new ToolTip();
        fToolTip1.SetToolTip(this, s);
    }

    protected ContextMenuStrip GetPopupMenu()
    {
        List<string> list = [];
        // Both sides are upper-cased, so the item for the current operator is matched regardless
        // of case.
        string unionOp = fQueryBase.astQueryBase.SimpleUnionOperator.ToUpper(CultureInfo.InvariantCulture);
        // With no syntax provider the list stays empty and the menu has no items.
        fQueryBase.QueryBuilder.SyntaxProvider?.GetUnionOperatorList(list);
        // The query builder's menu is cleared and refilled on every call, then returned.
        fQueryBase.QueryBuilder.PopupMenuClear();
        for (int i = 0; i < list.Count; i++)
        {
            fQueryBase.QueryBuilder.PopupMenuAddItem(null,
                list[i],
                fQueryBase.SetUnionOperatorEvent,
                false,
                unionOp == list[i].ToUpper(CultureInfo.InvariantCulture),
                true,
                null);
        }

        fQueryBase.QueryBuilder.PopupMenuCompleted();
        return fQueryBase.QueryBuilder.PopupMenu;
    }

    public void ReAlign()
    {
        if (Parent != null)
        {
            Parent.PerformLayout();
        }
    }
    #endregion
}
