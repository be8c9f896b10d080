/*
 * A panel lays out the union controls of the tab sheet's query tree in one left-to-right row.
 * Layout first flattens the tree and refreshes each entry's union operator. It then builds the
 * matching sequence of controls and places each visible control after the previous one. The
 * bracket and button controls call BuildList and FindQueryBounds to compare positions of
 * subqueries and groups in that same order.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database;

[ToolboxItem(false)]
internal class UnionNavBar : Panel
{
    public QueryTabSheet QueryTabSheet { get; }

    public UnionNavBar(QueryTabSheet qts)
    {
        QueryTabSheet = qts;

        this.SetStyle(ControlStyles.Selectable, false);
    }

    #region Methods
    /// <summary>
    /// Depth-first flattening in which each group is added before and after its own items, marking
    /// its opening and closing positions; root items [S1, G(S2, S3)] give [S1, G, S2, S3, G].
    /// </summary>
    internal void BuildList(ArrayList l, UnionGroup q)
    {
        for (int i = 0; i < q.Count; i++)
        {
            if (q.Items[i] is UnionSubQuery)
            {
                l.Add(q.Items[i]);
            }

            if (q.Items[i] is UnionGroup)
            {
                l.Add(q.Items[i]);
                BuildList(l, (UnionGroup)q.Items[i]);
                l.Add(q.Items[i]);
            }
        }
    }

    /// <summary>
    /// Adds each item's operator control first, then either its button or its left bracket, its
    /// children's controls and its right bracket; [S1, G(S2)] gives [op, Q, op, (, op, Q, )].
    /// </summary>
    protected void BuildControlList(ArrayList l, UnionGroup q)
    {
        for (int i = 0; i < q.Count; i++)
        {
            l.Add(q.Items[i].UnionOperator);
            if (q.Items[i] is UnionSubQuery)
            {
                l.Add(((UnionSubQuery)q.Items[i]).UnionButton);
            }
            else if (q.Items[i] is UnionGroup)
            {
                l.Add(((UnionGroup)q.Items[i]).LeftBracket);
                BuildControlList(l, (UnionGroup)q.Items[i]);
                l.Add(((UnionGroup)q.Items[i]).RightBracket);
            }
        }
    }

    internal void FindQueryBounds(ArrayList l, UnionGroup q, out int i1, out int i2)
    {
        // Expects q to appear twice, as BuildList adds it. The first entry is nulled so the second
        // IndexOf finds the closing one, and is then restored; for [S1, G, S2, G] this yields 1
        // and 3.
        i1 = l.IndexOf(q);
        l[i1] = null;
        i2 = l.IndexOf(q);
        l[i1] = q;
    }

    private void AlignNavbarButtons(Control AControlAligned, ref Rectangle AlignRect)
    {
        int left = AlignRect.Left;
        int top = AlignRect.Top;
        int width = AControlAligned.Width;
        int height = AControlAligned.Height;

        // Each control takes the current left edge, and the edge then moves right by the control's
        // width.
        AlignRect.X += width;

        if (AControlAligned is Bracket)
        {
            height = AlignRect.Bottom - AlignRect.Top;
        }
        else if (AControlAligned is UnionOperator)
        {
            // Operators are centred vertically; in a 24-pixel-high row, a 16-pixel operator gets
            // top 4.
            top = (AlignRect.Bottom - AlignRect.Top - height) / 2;
        }

        AControlAligned.SetBounds(left, top, width, height);
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
        Control child;
        Rectangle AlignRect = Rectangle.Union(ClientRectangle, Rectangle.Empty);
        ArrayList l = [];

        BuildList(l, QueryTabSheet.Query);

        // Update union operators
        for (int i = 0; i < l.Count; i++)
        {
            ((QueryBase)l[i]).UpdateUnionOperator();
        }

        // Align widgets
        l.Clear();
        BuildControlList(l, QueryTabSheet.Query);

        // Null entries are skipped, and hidden controls take no space in the row.
        for (int i = 0; i < l.Count; i++)
        {
            child = (Control)l[i];
            if (child != null)
            {
                if (child.Visible)
                {
                    AlignNavbarButtons(child, ref AlignRect);
                }
            }
        }

        base.OnLayout(e);
    }

    internal int CalcWidth()
    {
        int result = 0;

        for (int i = 0; i < Controls.Count; i++)
        {
            if (Controls[i].Visible)
            {
                result += Controls[i].Width;
            }
        }

        return result;
    }

    public void ReAlign()
    {
        // The bar lays out its own controls first, so the parent's layout runs after they have
        // been placed.
        PerformLayout();

        if (Parent != null)
        {
            Parent.PerformLayout();
        }
    }
    #endregion
}
