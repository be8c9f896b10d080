/*
 * A tab page for one query inside the builder's tab control, carrying a union navigation bar that
 * it keeps pinned to its top right corner. The constructor creates and adds the bar. OnLayout
 * repositions it on every layout pass, and becoming visible forces such a pass.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
	/// <summary>
	/// QueryTabSheet. Provides tab sheet functionality for QueryBuilder
	/// </summary>
	public class QueryTabSheet : StiTabPage
	{
		// constructors, destructor
		public QueryTabSheet(QueryBuilder qb, SubQuery q)
		{
			fQueryBuilder = qb;
			fQuery = q;
			fUnionNavBar = new UnionNavBar(this);
			
			// navigation bar setup
			fUnionNavBar.SuspendLayout();
			SuspendLayout();

			fUnionNavBar.Dock = DockStyle.None;
			fUnionNavBar.Height = StiScaleUI.I(24);
			fUnionNavBar.BorderStyle = BorderStyle.None;
			Controls.Add(fUnionNavBar);

			fUnionNavBar.ResumeLayout();
			ResumeLayout();
		}

		// properties definitions
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public QueryBuilder QueryBuilder
		{
			get { return fQueryBuilder;   }
			set { fQueryBuilder = value;  }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SubQuery Query
		{
			get { return fQuery;  }
			set { fQuery = value; }
		}
		
		internal UnionNavBar UnionNavBar
		{
			get { return fUnionNavBar; }
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			// Index 0 puts the bar at the front of the z-order, so other child controls cannot
			// cover it.
			Controls.SetChildIndex(fUnionNavBar, 0); 

			Rectangle r;
			int left, top, navWidth = UnionNavBar.CalcWidth();
			int height = UnionNavBar.Height;

			r = new Rectangle(base.ClientRectangle.Location, base.ClientRectangle.Size);
			// Example: a client width of 500, a scroll bar width of 17 and a bar width of 120 give
			// left = 483 - 120 = 363, which leaves room for a vertical scroll bar on the right.
			r.Width -= SystemInformation.VerticalScrollBarWidth;
			r.Y += StiScaleUI.I5;

			// navigation bar position
			left = r.Right - navWidth;
			top  = r.Top;

            if (UnionNavBar.Controls.Count > 0)
            {
                // The bar's height grows to the lowest bottom edge among its children, overriding
                // the scaled height set in the constructor.
                height = (int)UnionNavBar.Controls.Cast<System.Windows.Forms.Control>().Max(c => c.Bottom);
            }

			UnionNavBar.
				SetBounds(left, top, navWidth, height);

			base.OnLayout (levent);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			if (Visible) PerformLayout();
		}

		// private 
		private QueryBuilder fQueryBuilder;
		private UnionNavBar fUnionNavBar;	
		private SubQuery fQuery;
	}
}
