/*
 * A panel that lays out the union navigation controls left to right in tree order. BuildList
 * flattens the union tree into model items, with each group placed around its contents; the drop
 * handlers use this list to compare positions and FindQueryBounds. BuildControlList flattens the
 * same tree into the matching controls. OnLayout first updates every item's union operator, then
 * places each visible control in sequence.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
    #region UnionNavBar
    internal class UnionNavBar : System.Windows.Forms.Panel
    {
        public UnionNavBar(QueryTabSheet qts) 
        {
            QueryTabSheet = qts;
			SetStyle(System.Windows.Forms.ControlStyles.Selectable,false);
        }

        public QueryTabSheet QueryTabSheet { get; }

		/// <summary>
		/// Example: root items [Q1, G{Q2, Q3}, Q4] give [Q1, G, Q2, Q3, G, Q4]. Items of neither
		/// type are skipped.
		/// </summary>
		internal void BuildList(System.Collections.ArrayList l,UnionGroup q)
		{
			for(int i=0;i<q.Count;i++)
			{
				if(q.Items[i] is UnionSubQuery)
					l.Add(q.Items[i]);
				if(q.Items[i] is UnionGroup)
				{
					l.Add(q.Items[i]);
					BuildList(l,(UnionGroup)q.Items[i]);
					l.Add(q.Items[i]);
				}
			}
		}
		/// <summary>
		/// The same example gives [op, Q1 button, op, "(", op, Q2 button, op, Q3 button, ")", op,
		/// Q4 button]; a group's own operator comes before its left bracket.
		/// </summary>
		protected void BuildControlList(System.Collections.ArrayList l,UnionGroup q)
		{
			for(int i=0;i<q.Count;i++)
			{
				l.Add(q.Items[i].UnionOperator);
				if(q.Items[i] is UnionSubQuery)
					l.Add(((UnionSubQuery)q.Items[i]).UnionButton);
				else if(q.Items[i] is UnionGroup)
				{
					l.Add(((UnionGroup)q.Items[i]).LeftBracket);
					BuildControlList(l,(UnionGroup)q.Items[i]);
					l.Add(((UnionGroup)q.Items[i]).RightBracket);
				}
			}
			return;
		}

		/// <summary>
		/// q must be in the list, or i1 is -1 and the indexer throws. The first occurrence is
		/// nulled briefly so the second IndexOf finds the closing one, then restored. Example: G in
		/// the list above gives i1=1, i2=4.
		/// </summary>
		internal void FindQueryBounds(System.Collections.ArrayList l,UnionGroup q,out int i1,out int i2)
		{
			i1 = l.IndexOf(q);
			l[i1] = null;

            i2 = l.IndexOf(q);
			l[i1] = q;
		}

		private void AlignNavbarButtons(System.Windows.Forms.Control AControlAligned, ref System.Drawing.Rectangle AlignRect)
		{
			int l = AlignRect.Left;
			int t = AlignRect.Top;
			int w = AControlAligned.Width;
			int h = AControlAligned.Height;
			// Controls are packed edge to edge with no gaps. Brackets stretch to the full height;
			// operators are centred vertically. Example: height 30 and an operator of height 16
			// give t=7.
			AlignRect.X += w;
			if (AControlAligned is Bracket)
				h = AlignRect.Bottom - AlignRect.Top;
			else if (AControlAligned is UnionOperator)
				t = (AlignRect.Bottom - AlignRect.Top - h) / 2;
			AControlAligned.SetBounds(l, t, w, h);
		}

        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs e)
		{
			System.Windows.Forms.Control ctrl;
			System.Drawing.Rectangle AlignRect = System.Drawing.Rectangle.Union(ClientRectangle, System.Drawing.Rectangle.Empty);
            var controlList = new System.Collections.ArrayList();
            
            BuildList(controlList, QueryTabSheet.Query);

            // Every element is cast to QueryBase, and each group is visited twice.
            for(int i = 0; i < controlList.Count; i++)
                ((QueryBase)controlList[i]).UpdateUnionOperator();

            controlList.Clear();
            BuildControlList(controlList, QueryTabSheet.Query);

            for (int i = 0; i < controlList.Count; i++)
			{
				ctrl = (System.Windows.Forms.Control)controlList[i];
				// Null entries and hidden controls take no space.
				if (ctrl != null && ctrl.Visible)
					AlignNavbarButtons(ctrl, ref AlignRect);
			}
            base.OnLayout(e);
        }
		/// <summary>
		/// The sum of the widths of all visible child controls, in line with the gapless packing of
		/// OnLayout.
		/// </summary>
		internal int CalcWidth()
		{
			int width = 0;
            for (int i = 0; i < Controls.Count; i++)
                if (Controls[i].Visible)
                    width += Controls[i].Width;

            return width;
        }

        public void ReAlign()
        {
            PerformLayout();

            Parent?.PerformLayout();
        }
    }
    #endregion UnionNavBar
}
