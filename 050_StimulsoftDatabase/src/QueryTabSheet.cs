/*
 * A tab page for one query level that carries a union navigation bar pinned near its top-right
 * corner; the bar is repositioned on each layout pass and whenever the page becomes visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Stimulsoft.Database
{
	public class QueryTabSheet : TabPage
	{
		#region Properties

		QueryBuilder fQueryBuilder;
		internal UnionNavBar UnionNavBar { get { return fUnionNavBar; } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SubQuery Query
		{
			get { return fQuery; }
			set { fQuery = value; }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public QueryBuilder QueryBuilder
		{
			get { return fQueryBuilder; }
			set { fQueryBuilder = value; }
		}

		#endregion

		UnionNavBar fUnionNavBar;
        SubQuery fQuery;

        #region Constructors

        /// <summary>
        /// The bar is added undocked at a fixed 24-pixel height, so OnLayout alone decides its
        /// position and width.
        /// </summary>
        public QueryTabSheet(QueryBuilder qb, SubQuery q)
		{
			fQueryBuilder = qb;
			fQuery = q;
			// панель выбора UNION
			this.fUnionNavBar = new UnionNavBar(this);
			this.fUnionNavBar.SuspendLayout();
			this.SuspendLayout();
			this.fUnionNavBar.Dock = DockStyle.None;
			this.fUnionNavBar.Height = 24;
			this.fUnionNavBar.BorderStyle = BorderStyle.None;
			this.Controls.Add(this.fUnionNavBar);
			this.fUnionNavBar.ResumeLayout();
			this.ResumeLayout();
		}
        #endregion

        /// <summary>
        /// Brings the bar to the front of the z-order and right-aligns it 5 pixels below the top,
        /// leaving room for a vertical scroll bar: with a 400-pixel client width, a 17-pixel scroll
        /// bar and a 100-pixel bar, left is 400 - 17 - 100 = 283.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            //позиционируем панель выбора подзапроса
            this.Controls.SetChildIndex(this.fUnionNavBar, 0);
            int width = this.UnionNavBar.CalcWidth();
            int height = this.UnionNavBar.Height;
            Rectangle r = new Rectangle(this.ClientRectangle.Location, this.ClientRectangle.Size);
            r.Width -= SystemInformation.VerticalScrollBarWidth;
            r.Y += 5;

            int left = r.Right - width;
            int top = r.Top;

            this.UnionNavBar.SetBounds(left, top, width, height);
            base.OnLayout(levent);
        }

        /// <summary>
        /// Forces a layout pass each time the page is shown, so the bar is placed against the
        /// page's current size.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
                PerformLayout();
        }
    }
}
