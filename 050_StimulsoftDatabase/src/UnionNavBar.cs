/*
 * Builds and runs a horizontal strip of controls that shows a union query tree and lets the user
 * edit it. UnionNavBar flattens the tree depth-first and lays out one union operator per item,
 * followed by either a "Q" button for a subquery or a bracket pair around a nested group. Dragging
 * a button or bracket onto another one reorders or regroups items through the tree's insert, add
 * and remove methods, and the drop targets rebuild the same flattened list to compare positions.
 * Right-clicking a button or bracket, or clicking an operator, shows a context menu supplied by
 * the query objects.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
	#region UnionNavBar
    /// <summary>
    /// Panel whose child controls are placed by OnLayout in tree order rather than by docking; it
    /// is not selectable, so it cannot take focus.
    /// </summary>
    [ToolboxItem(false)] 
	internal class UnionNavBar : Panel
	{
		#region Public Fields
		/// <summary>
		/// Set once by the constructor; its Query is the root group that layout and every drop
		/// target walk.
		/// </summary>
		private QueryTabSheet fQueryTabSheet;
		public QueryTabSheet QueryTabSheet
		{
			get{ return fQueryTabSheet; }
		}
		#endregion

		#region Constructor
		public UnionNavBar(QueryTabSheet qts)
		{
			fQueryTabSheet = qts;
            SetStyle(ControlStyles.Selectable, false);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Flattens the tree depth-first without adding q itself: a subquery is added once, and a
		/// group is added before and after its children so that its two entries bound its span.
		/// Example: root [A, G[B, C], D] yields A, G, B, C, G, D.
		/// </summary>
		internal void BuildList(ArrayList l, UnionGroup q)
		{
            for (int i=0; i<q.Count; i++)
			{
				if (q.Items[i] is UnionSubQuery)
					l.Add(q.Items[i]);
				if (q.Items[i] is UnionGroup)
				{
					l.Add(q.Items[i]);
					BuildList(l, (UnionGroup)q.Items[i]);
					l.Add(q.Items[i]);
				}
			}
		}

		/// <summary>
		/// Same walk as BuildList, but it collects controls, and each item's operator comes before
		/// its button or bracket pair. Example: [A, G[B]] yields opA, btnA, opG, (, opB, btnB, ).
		/// Null entries are allowed here because OnLayout skips them.
		/// </summary>
		protected void BuildControlList(ArrayList l, UnionGroup q)
		{
            for (int i=0; i<q.Count; i++)
			{
				l.Add(q.Items[i].UnionOperator);
				if (q.Items[i] is UnionSubQuery)
					l.Add(((UnionSubQuery)q.Items[i]).UnionButton);
				else if (q.Items[i] is UnionGroup)
				{
					l.Add(((UnionGroup)q.Items[i]).LeftBracket);
					BuildControlList(l, (UnionGroup)q.Items[i]);
					l.Add(((UnionGroup)q.Items[i]).RightBracket);
				}
			}
		}

		/// <summary>
		/// Returns the indexes of both entries of group q in a BuildList result. The first entry is
		/// nulled briefly so that IndexOf finds the second, then it is restored. For A, G, B, C, G,
		/// D the result is 1 and 4. q must be present, or indexing with -1 throws.
		/// </summary>
		internal void FindQueryBounds(ArrayList l, UnionGroup q, out int i1, out int i2)
		{
			i1 = l.IndexOf(q);
			l[i1] = null;
			i2 = l.IndexOf(q);
			l[i1] = q;
		}

		/// <summary>
		/// Places the control at the current left edge and advances AlignRect.X by the control's
		/// width, so repeated calls pack controls left to right. Brackets stretch to the full
		/// height, and operators are centred: with a height of 24 and an operator of 16, the top is
		/// (24-16)/2 = 4.
		/// </summary>
		private void AlignNavbarButtons(Control AControlAligned, ref Rectangle AlignRect)
		{
			int controlLeft; 
			int controlTop; 
			int controlWidth; 
			int controlHeight; 
			// initialize local Control bounds variables
			controlLeft=AlignRect.Left; 
			controlTop=AlignRect.Top; 
			controlWidth=AControlAligned.Width; 
			controlHeight=AControlAligned.Height;
			// The rectangle is advanced before SetBounds; the left edge was already captured in
			// controlLeft.
			AlignRect.X = AlignRect.X+controlWidth;
			if (AControlAligned is Bracket)
				controlHeight = AlignRect.Bottom-AlignRect.Top;
			else if (AControlAligned is UnionOperator)
				controlTop = (AlignRect.Bottom-AlignRect.Top-controlHeight)/2;
			// adjust the Control bounds
			AControlAligned.SetBounds(controlLeft, controlTop, controlWidth, controlHeight);
		}

		/// <summary>
		/// Runs two passes. It first refreshes the union operator of every query in the tree;
		/// groups appear twice and so are refreshed twice, and the root is not included. It then
		/// positions the controls in display order.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
            ArrayList q;
			// Client Rectangle is used for layout 
			Rectangle controlRect = Rectangle.Union(ClientRectangle,Rectangle.Empty); 
			// The list is reused: it first holds queries and then controls.
			q = new ArrayList();
			BuildList(q, QueryTabSheet.Query);
			for (int i=0; i<q.Count; i++)
				((QueryBase)q[i]).UpdateUnionOperator();
			q.Clear();
			BuildControlList(q, QueryTabSheet.Query);
			for (int i=0; i<q.Count; i++)
			{
                Control c = (Control)q[i];
				// Hidden or missing controls take no horizontal space and do not advance the
				// rectangle.
				if ((c != null) && c.Visible)
				{
					AlignNavbarButtons(c, ref controlRect); 
				} 
			} 

			base.OnLayout(e); 
		}

		/// <summary>
		/// Sums the widths of the visible children, which is the same amount by which OnLayout
		/// advances, so the result is the width the strip needs.
		/// </summary>
		internal int CalcWidth()
		{
			int l=0;
            for (int i=0; i<Controls.Count; i++)
				if (Controls[i].Visible)
					l+=Controls[i].Width;
			return l;
		}

		/// <summary>
		/// Lays out this strip first, then the parent, so the parent sees any change in the strip's
		/// width.
		/// </summary>
		public void ReAlign()
		{
			PerformLayout();
			if (Parent != null)
				Parent.PerformLayout();
		}
		#endregion
	}
	#endregion
	#region UnionButton
    /// <summary>
    /// Button-look radio button for one subquery. A click activates it, a double-click asks to edit
    /// its properties, a drag reorders it and a right-click shows its menu.
    /// </summary>
    [ToolboxItem(false)] 
	internal class UnionButton : RadioButton 
	{
		#region Protected Fields
		/// <summary>
		/// Internal so that drop handlers on other controls can reach the dragged button's
		/// subquery.
		/// </summary>
		internal UnionSubQuery fUnionSubQuery;
        /// <summary>
        /// Position of the last press; X = -10 marks that no press is pending and blocks a drag
        /// from starting.
        /// </summary>
        private Point fDownPos = new Point();
		#endregion

		#region Constructor
		public UnionButton(UnionSubQuery usq)
		{
			fUnionSubQuery = usq;
			Appearance = Appearance.Button;
			TextAlign = ContentAlignment.MiddleLeft;
			Width = 24;
			Text = "Q";
			Font = new Font("Arial", 11, FontStyle.Bold);
			AllowDrop = true;
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);
            SetStyle(ControlStyles.StandardDoubleClick | ControlStyles.StandardClick, true);
		}
		#endregion

		#region Methods
		protected override void OnClick(EventArgs e)
		{
			// Makes this subquery the root's active one before the normal click handling runs.
			fUnionSubQuery.RootQuery.ActiveUnionSubquery = fUnionSubQuery;
			base.OnClick(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			fUnionSubQuery.OnEditPropsEvent(this, EventArgs.Empty);
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Handles a drop by payload type. When a button is dropped on a button, flattened
		/// positions decide the side: with A, B, C, dropping C on A (sink 0 &lt; source 2) inserts
		/// C before A, and dropping A on C inserts A after C. When a bracket is dropped on this
		/// subquery, its group either gives the subquery up or takes it in.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(UnionButton))) //if we drop over a button
			{
				int sink, source;
				ArrayList l;
				UnionButton draggedButton = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));

				l = new ArrayList();
				((UnionNavBar)Parent).BuildList(l, fUnionSubQuery.RootQuery);

				// Positions come from the flattened list, so subqueries in different nested groups
				// can still be compared.
				sink = l.IndexOf(fUnionSubQuery);
				source = l.IndexOf(draggedButton.fUnionSubQuery);
				if (sink<source)
					fUnionSubQuery.InsertBefore(draggedButton.fUnionSubQuery);
				else
					fUnionSubQuery.InsertAfter(draggedButton.fUnionSubQuery);
			}
			else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				LeftBracket lb = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if (lb.fQuery == fUnionSubQuery.ParentQuery)
					lb.fQuery.RemoveFromBegin(fUnionSubQuery);
				else
					lb.fQuery.AddToBegin(fUnionSubQuery);
			}
			else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				RightBracket rb = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if (rb.fQuery == fUnionSubQuery.ParentQuery)
					rb.fQuery.RemoveFromEnd(fUnionSubQuery);
				else
					rb.fQuery.AddToEnd(fUnionSubQuery);
			}
			base.OnDragDrop(drgevent);
		}

		/// <summary>
		/// Mirrors OnDragDrop to decide whether a drop is allowed; the default is None. Buttons are
		/// always accepted. A left bracket is accepted if its group is this subquery's parent or a
		/// sibling placed after it; a right bracket is accepted if its group is the parent or a
		/// sibling placed before it.
		/// </summary>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.None;
			if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
			{
				drgevent.Effect = DragDropEffects.Move;
			}
			else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				LeftBracket lb = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if ((lb.fQuery == fUnionSubQuery.ParentQuery) ||
					((lb.fQuery.ParentQuery == fUnionSubQuery.ParentQuery) &&
					 (fUnionSubQuery.ParentQuery.Items.IndexOf(fUnionSubQuery) <
					  fUnionSubQuery.ParentQuery.Items.IndexOf(lb.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				RightBracket rb = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if ((rb.fQuery == fUnionSubQuery.ParentQuery) ||
					((rb.fQuery.ParentQuery == fUnionSubQuery.ParentQuery) &&
						(fUnionSubQuery.ParentQuery.Items.IndexOf(fUnionSubQuery) >
						fUnionSubQuery.ParentQuery.Items.IndexOf(rb.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			base.OnDragOver(drgevent);
		}

		/// <summary>
		/// Any mouse button checks this button and records the press point for drag detection.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs mevent)	{
			Checked = true;
			fDownPos.X = mevent.X;
			fDownPos.Y = mevent.Y;
			base.OnMouseDown(mevent);
		}

		protected override void OnMouseMove(MouseEventArgs mevent)
		{
            // A drag starts only after a recorded press, with the button checked and the left
            // button held, once the pointer moves more than 4 pixels on either axis. Example: a
            // press at (5,5) and a move to (10,5) gives dx = 5, so the drag begins.
            if (fDownPos.X != -10 && Checked && mevent.Button == MouseButtons.Left)
            {
                if ((Math.Abs(mevent.X - fDownPos.X) > 4) ||		//check if mouse is moved far enough
                    (Math.Abs(mevent.Y - fDownPos.Y) > 4))
                {					//and allow dragdrop
                    DoDragDrop(this, DragDropEffects.Move);
                }
            }
			base.OnMouseMove(mevent);
		}

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Ends the pending press. A right click shows the subquery's menu at the cursor and
            // skips the base handler.
            fDownPos.X = -10;
            if (mevent.Button == MouseButtons.Right)
                (GetPopupMenu()).Show(this, PointToClient(Control.MousePosition));
            else
                base.OnMouseUp(mevent);
        }
		
		public void ReAlign()
		{
			if (Parent != null)
				Parent.PerformLayout();
		}

		protected ContextMenuStrip GetPopupMenu()
		{
			return fUnionSubQuery.GetPopupMenu();
		}
		#endregion
	}
	#endregion

    #region Bracket
    /// <summary>
    /// Base label for a group bracket. It holds the group and starts a drag once the pointer leaves
    /// the system drag rectangle.
    /// </summary>
    [ToolboxItem(false)]
    internal class Bracket : Label 
	{
		#region Protected Fields
		/// <summary>
		/// Internal so that drop targets can read the dragged bracket's group.
		/// </summary>
		internal UnionGroup fQuery;
        /// <summary>
        /// Rectangle of SystemInformation.DragSize centred on the press point; Empty means that no
        /// press is pending.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
		#endregion

		#region Constructor
		public Bracket(UnionGroup q)
		{
			fQuery = q;
			TextAlign = ContentAlignment.MiddleLeft;
			Width = 10;
			Font = new Font("Arial", 11, FontStyle.Bold);
			AllowDrop = true;
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.FixedWidth | ControlStyles.FixedHeight, true);
            SetStyle(ControlStyles.StandardClick, false);
		}
		#endregion

        #region Methods
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;
            // Example: with a 4x4 drag size and a press at (5,8), the box is (3,6,4,4).
            dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                     e.Y - (dragSize.Height / 2)), dragSize);
            
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Clears the box so that moving without a held press cannot start a drag.
            dragBoxFromMouseDown = Rectangle.Empty;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A drag starts only while the left button is held and the pointer has left the box
            // around the press point.
            if (((e.Button & MouseButtons.Left) == MouseButtons.Left) && (dragBoxFromMouseDown != Rectangle.Empty) &&
                !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                DoDragDrop(this, DragDropEffects.Move);
            }
            base.OnMouseMove(e);
        }

        protected virtual ContextMenuStrip GetPopupMenu()
        {
            return fQuery.GetPopupMenu();
        }

        /// <summary>
        /// Unlike the other ReAlign methods, this one requires Parent to be set.
        /// </summary>
        public void ReAlign()
        {
            Parent.PerformLayout();
        }
		#endregion
	}
	#endregion
    #region LeftBracket
    [ToolboxItem(false)]
    internal class LeftBracket : Bracket 
	{
		#region Constructor
		public LeftBracket(UnionGroup q) : base(q)
		{
			Text = "(";
		}
		#endregion

		#region Methods
        /// <summary>
        /// A right click shows the group's left-bracket menu; any other button goes to
        /// Bracket.OnMouseUp, which clears the drag box.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                (GetPopupMenu()).Show(this, PointToClient(Control.MousePosition));
            else
                base.OnMouseUp(e);
        }

		/// <summary>
		/// Accepts this bracket itself, the left bracket of a sibling group placed after this
		/// group, the right bracket of this group's parent, and any button.
		/// </summary>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.None;
			if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				LeftBracket lb = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if ((lb == this) || 
					((lb.fQuery.ParentQuery == fQuery.ParentQuery) && 
						(fQuery.ParentQuery.Items.IndexOf(fQuery) < fQuery.ParentQuery.Items.IndexOf(lb.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				RightBracket rb = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if (rb.fQuery == fQuery.ParentQuery)
					drgevent.Effect = DragDropEffects.Move;
			}
			else if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
			{
				drgevent.Effect = DragDropEffects.Move;
			}
			base.OnDragOver(drgevent);
		}

		protected override ContextMenuStrip GetPopupMenu()
		{
			return fQuery.LeftBracketPopupMenu();
		}

		/// <summary>
		/// When a button is dropped, the first entry of this group in the flattened list marks the
		/// "(" position. If the button lies after it, the subquery is inserted before the group.
		/// Otherwise it becomes the group's first child. Example: with A, G, B, G, dropping A gives
		/// sink 1 and source 0, so the result is G[A, B].
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
			{
				int sink, source;
				ArrayList l;
				UnionButton draggedButton = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));

				l = new ArrayList();
				((UnionNavBar)Parent).BuildList(l, fQuery.RootQuery);

				sink = l.IndexOf(fQuery);
				source = l.IndexOf(draggedButton.fUnionSubQuery);
				if (sink<source)
					fQuery.InsertBefore(draggedButton.fUnionSubQuery);
				else
				{
					// After the subquery is reparented, its position in Items is looked up and
					// moved to index 0, just inside the bracket.
					draggedButton.fUnionSubQuery.ParentQuery = fQuery;
					sink = fQuery.Items.IndexOf(draggedButton.fUnionSubQuery);
					Helpers.IListMove(fQuery.Items, sink, 0);
					// The strip is realigned here only when the group has a root.
					if (fQuery.RootQuery != null)
						fQuery.RootQuery.QueryPage.UnionNavBar.ReAlign();
				}
			}
			else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				LeftBracket lb = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				// Dropping the bracket on itself does nothing and also skips the base handler.
				if (lb == this)
					return;
				if (lb.fQuery == fQuery.ParentQuery)
					lb.fQuery.RemoveFromBegin(fQuery);
				else
					lb.fQuery.AddToBegin(fQuery);
			}
			else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				RightBracket rb = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if (rb.fQuery == fQuery.ParentQuery)
					rb.fQuery.RemoveFromEnd(fQuery);
				else
					rb.fQuery.AddToEnd(fQuery);
			}
            base.OnDragDrop(drgevent);
        }

		#endregion
	}
	#endregion
    #region RightBracket
    /// <summary>
    /// Closing-bracket counterpart of LeftBracket, using the group's right-bracket menu.
    /// </summary>
    [ToolboxItem(false)]
    internal class RightBracket : Bracket 
	{
		#region Constructor
		public RightBracket(UnionGroup q) : base(q)
		{
			Text = ")";
		}
		#endregion

		#region Methods
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                (GetPopupMenu()).Show(this, PointToClient(Control.MousePosition));
            else
                base.OnMouseUp(e);
        }

        /// <summary>
        /// Accepts this bracket itself, the right bracket of a sibling group placed before this
        /// group, the left bracket of this group's parent, and any button.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.None;
			if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				RightBracket rb = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if ((rb == this) ||
					((rb.fQuery.ParentQuery == fQuery.ParentQuery) &&
						(fQuery.ParentQuery.Items.IndexOf(fQuery) > fQuery.ParentQuery.Items.IndexOf(rb.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				LeftBracket lb = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if (lb.fQuery == fQuery.ParentQuery)
					drgevent.Effect = DragDropEffects.Move;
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

		/// <summary>
		/// When a button is dropped, the second entry of this group in the flattened list marks the
		/// ")" position. A subquery lying after it becomes the group's last child; otherwise the
		/// subquery is inserted after the group. Example: with G, B, G, C, dropping C (3 &gt; 2)
		/// puts C inside G, and dropping B (1) moves B out after G.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
			{
				int b1,b2;
				ArrayList l;
				UnionButton draggedButton = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));

				l = new ArrayList();
				((UnionNavBar)Parent).BuildList(l, fQuery.RootQuery);
				((UnionNavBar)Parent).FindQueryBounds(l, fQuery, out b1, out b2);

				// b1 is reused to hold the dragged subquery's position; the group's opening index
				// is not needed.
				b1 = l.IndexOf(draggedButton.fUnionSubQuery);
				if (b2<b1)
				{
					draggedButton.fUnionSubQuery.ParentQuery = fQuery;
					b2 = fQuery.Items.IndexOf(draggedButton.fUnionSubQuery);
					// Moves the reparented subquery to the last index, just inside the closing
					// bracket.
					Helpers.IListMove(fQuery.Items, b2, fQuery.Items.Count-1);
					if (fQuery.RootQuery != null)
						fQuery.RootQuery.QueryPage.UnionNavBar.ReAlign();
				}
				else
					fQuery.InsertAfter(draggedButton.fUnionSubQuery);
			}
			else if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				LeftBracket lb = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if (lb.fQuery == fQuery.ParentQuery)
					lb.fQuery.RemoveFromBegin(fQuery);
				else
					lb.fQuery.AddToBegin(fQuery);
			}
			else if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				RightBracket rb = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				// Dropping the bracket on itself does nothing and also skips the base handler.
				if (rb == this)
					return;
				if (rb.fQuery == fQuery.ParentQuery)
					rb.fQuery.RemoveFromEnd(fQuery);
				else
					rb.fQuery.AddToEnd(fQuery);
			}
			base.OnDragDrop(drgevent);
		}

        #endregion
	}
	#endregion

	#region UnionOperator
    /// <summary>
    /// 16x16 picture box that draws the operator image chosen by the syntax provider and opens a
    /// menu of operators when clicked.
    /// </summary>
    [ToolboxItem(false)] 
	internal class UnionOperator : PictureBox
	{
		#region Private Fields
		/// <summary>
		/// The owner is cast to QueryBase, so an owner of any other type makes the constructor
		/// throw.
		/// </summary>
		private QueryBase fQueryBase;
		/// <summary>
		/// The setter replaces an empty value with "union", which is also the starting value.
		/// </summary>
		private string fUnionOperator;
        private bool fAll;
		#endregion
        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Operator
		{
			get{ return fUnionOperator; }
			set{ SetUnionOperator(value); }
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool All
		{
            get { return fAll; }
            set { SetAll(value); }
		}
		#endregion

		#region Constructor
		public UnionOperator(ControlOwner AOwner)
		{
			Width = 16;
			Height = 16;
			fUnionOperator = "union";
			SizeMode = PictureBoxSizeMode.CenterImage;
            fAll = false;
			fQueryBase = (QueryBase)AOwner;
			Font = new Font("Arial", 13, FontStyle.Bold);
			UpdateContent();
		}
		#endregion

		#region Methods
        /// <summary>
        /// The image is chosen from the tree's SimpleUnionOperator, not from the Operator property,
        /// and is drawn at its own bounds. Without a provider or an image, the area is filled with
        /// the control colour.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            string s = null;
            Image img = null;
            if (fQueryBase.QueryBuilder.SyntaxProvider != null)
            {
                s = fQueryBase.astQueryBase.SimpleUnionOperator;
                img = fQueryBase.QueryBuilder.SyntaxProvider.GetUnionOperatorImage(s);
            }

            if (img != null)
            {
                GraphicsUnit u = GraphicsUnit.World;
                RectangleF r = img.GetBounds(ref u);
                pe.Graphics.DrawImage(img, r);
            }
            else
                pe.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);

            base.OnPaint(pe);
        }

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);
		}
		
		/// <summary>
		/// Refuses every drop.
		/// </summary>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.None;
			base.OnDragOver(drgevent);
		}

        /// <summary>
        /// Any mouse button opens the operator menu at the click point and then repaints the
        /// control.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            (GetPopupMenu()).Show(this, new Point(e.X, e.Y));
            Invalidate();
            base.OnMouseUp(e);
        }
        
        			
		/// <summary>
		/// Acts only on a real change: it refreshes the text and tooltip, relayouts the parent and
		/// repaints.
		/// </summary>
		private void SetAll(bool Value)
		{
			if (fAll!=Value)
			{
				fAll = Value;
				UpdateContent();
				ReAlign();
                Invalidate();
			}
		}

		/// <summary>
		/// Stores the value without calling UpdateContent, so the text and tooltip keep their old
		/// values until UpdateContent is called.
		/// </summary>
		private void SetUnionOperator(string Value)
		{
			if (fUnionOperator!=Value)
			{
				if (Value != "")
					fUnionOperator = Value;
                else
                    fUnionOperator = "union";
			}
		}

		/// <summary>
		/// Text is the lower-cased second character, plus "a" when All is set: "union" gives "n",
		/// or "na" with All. The tooltip is the lower-cased operator, plus " all" when All is set.
		/// The operator needs at least two characters.
		/// </summary>
		public void UpdateContent()
		{
            string value = char.ToLower(fUnionOperator[1]).ToString();
            if (All)
                value += "a";
			Text = value;

            value = fUnionOperator.ToLower(CultureInfo.InvariantCulture);
            if (All)
                value += " all";

            ToolTip t = new ToolTip();
            t.SetToolTip(this, value);
		}

        /// <summary>
        /// Rebuilds the builder's shared popup menu with one entry per operator from the syntax
        /// provider, each wired to SetUnionOperatorEvent. The entry equal to the current operator,
        /// compared in invariant upper case, gets true. Unlike OnPaint, this requires a non-null
        /// SyntaxProvider.
        /// </summary>
        protected ContextMenuStrip GetPopupMenu()
        {
            System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();
            string s = fQueryBase.astQueryBase.SimpleUnionOperator.ToUpper(CultureInfo.InvariantCulture);
            fQueryBase.QueryBuilder.SyntaxProvider.GetUnionOperatorList(l);

            fQueryBase.QueryBuilder.PopupMenuClear();
            for (int i = 0; i < l.Count; i++)
                fQueryBase.QueryBuilder.PopupMenuAddItem(null, l[i], new EventHandler(fQueryBase.SetUnionOperatorEvent), false,
                    s == l[i].ToUpper(CultureInfo.InvariantCulture), true, null);
            fQueryBase.QueryBuilder.PopupMenuCompleted();
            return fQueryBase.QueryBuilder.PopupMenu;
        }

		public void ReAlign()
		{
			if (Parent != null)
				Parent.PerformLayout();
		}
		#endregion
	}
	#endregion
}
