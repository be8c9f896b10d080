/*
 * Provides the interactive pieces of the union navigation bar: a button for each union subquery, a
 * left and right bracket label for each union group, and an operator picture for each item.
 * Dragging one of them onto another restructures the union tree. OnDragOver decides which drops
 * are allowed; OnDragDrop calls the model's InsertBefore/InsertAfter, AddToBegin/RemoveFromBegin
 * or AddToEnd/RemoveFromEnd, or reparents and moves an item. Display order is compared through
 * UnionNavBar.BuildList, where a group appears twice, once at its left bracket and once at its
 * right. Right-clicking asks the model for a context menu.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	#region UnionButton
	internal class UnionButton : StiRadioButton
	{
		/// <summary>
		/// The model item this button stands for; clicks, drags and the context menu all route
		/// through it.
		/// </summary>
		internal UnionSubQuery fUnionSubQuery;
		
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
		}

		/// <summary>
		/// Pointer position at mouse down. X = -10 means "no press in progress" and stops
		/// OnMouseMove from starting a drag.
		/// </summary>
		private Point fDownPos;
		private readonly ToolTip toolTip = new ToolTip();

		/// <summary>
		/// A fixed 24x24 scaled push-like button that cannot take focus and accepts drops.
		/// </summary>
		public UnionButton(UnionSubQuery usq)
		{
			fUnionSubQuery = usq;
			Appearance = System.Windows.Forms.Appearance.Button;
			AutoSize = false;
			TextAlign = ContentAlignment.MiddleCenter; 
			Width = Base.StiScaleUI.I(24);
			Height = Base.StiScaleUI.I(24);
			Text = "Q";
			Font = new System.Drawing.Font("Arial", 11, System.Drawing.FontStyle.Bold);
			AllowDrop = true;
			SetStyle(System.Windows.Forms.ControlStyles.Selectable,false);
			SetStyle(System.Windows.Forms.ControlStyles.FixedWidth | System.Windows.Forms.ControlStyles.FixedHeight,true);
			toolTip.SetToolTip(this, Base.Localization.StiLocalization.Get("QueryBuilder", "QueryProperties"));
		}

		protected override void OnClick(EventArgs e)
		{
			// The old active state is captured before assignment. The first click only activates
			// this subquery; a click on the already active one raises the edit-properties event.
			bool b = fUnionSubQuery.RootQuery.ActiveUnionSubquery == fUnionSubQuery;
			fUnionSubQuery.RootQuery.ActiveUnionSubquery = fUnionSubQuery;
			if(b)
				fUnionSubQuery.OnEditPropsEvent(this, EventArgs.Empty);
			base.OnClick (e);
		}

        /// <summary>
        /// A button dropped on a button is compared by position in the flat list. Example: [Q1, Q2,
        /// Q3] with Q3 dropped on Q1 gives a=0, b=2, so InsertBefore is used; Q1 dropped on Q3
        /// gives InsertAfter. A bracket dropped here either makes the bracket's own group drop this
        /// subquery at that side (when it is this subquery's parent), or makes the bracket's group
        /// take it at that side.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
			{
				int a, b;
				var arr = new ArrayList();
				var sender = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));
				((UnionNavBar)Parent).BuildList(arr, fUnionSubQuery.RootQuery);
				a = arr.IndexOf(fUnionSubQuery);
				b = arr.IndexOf(sender.fUnionSubQuery);
				if (a < b)
					fUnionSubQuery.InsertBefore(sender.fUnionSubQuery);
				else
					fUnionSubQuery.InsertAfter(sender.fUnionSubQuery);
			}
			else if(drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				var sender = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if(sender.fQuery == fUnionSubQuery.ParentQuery)
					sender.fQuery.RemoveFromBegin(fUnionSubQuery);
				else
					sender.fQuery.AddToBegin(fUnionSubQuery);
			}
			else if(drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				var sender = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if(sender.fQuery == fUnionSubQuery.ParentQuery)
					sender.fQuery.RemoveFromEnd(fUnionSubQuery);
				else
					sender.fQuery.AddToEnd(fUnionSubQuery);
			}
			base.OnDragDrop (drgevent);

		}
		
        protected override void OnDragOver(DragEventArgs drgevent)
		{
			// Reset to None first, so any data type not handled below is refused.
			drgevent.Effect = DragDropEffects.None;
			if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
				drgevent.Effect = DragDropEffects.Move;
			else if(drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				var l = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				// A left bracket is accepted when its group is this subquery's parent, or when it
				// belongs to a sibling group placed after this subquery in the parent's Items,
				// pulling the bracket leftwards over it.
				if((l.fQuery == fUnionSubQuery.ParentQuery)||
					((l.fQuery.ParentQuery == fUnionSubQuery.ParentQuery)&&
					(fUnionSubQuery.ParentQuery.Items.IndexOf(fUnionSubQuery)
					<fUnionSubQuery.ParentQuery.Items.IndexOf(l.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			else if(drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				var l = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				// The mirror case: a right bracket of a sibling group placed before this subquery
				// is accepted.
				if((l.fQuery == fUnionSubQuery.ParentQuery)||
					((l.fQuery.ParentQuery == fUnionSubQuery.ParentQuery)&&
					(fUnionSubQuery.ParentQuery.Items.IndexOf(fUnionSubQuery)
					>fUnionSubQuery.ParentQuery.Items.IndexOf(l.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			base.OnDragOver (drgevent);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			// Pressing the button checks it; OnMouseMove only drags a checked button.
			Checked = true;
			fDownPos.X = mevent.X;
			fDownPos.Y = mevent.Y;
			base.OnMouseDown (mevent);
		}

		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			// A drag starts only during a real left-button press, once the pointer moves more than
			// 4 pixels on either axis. Example: down at (10,10), move to (15,10) gives |5| > 4, so
			// it drags.
			if((fDownPos.X!=-10)&&(Checked)&&(mevent.Button == MouseButtons.Left))
				if((Math.Abs(mevent.X - fDownPos.X) > 4) || (Math.Abs(mevent.Y-fDownPos.Y) > 4 ))
				{
					this.DoDragDrop(this, DragDropEffects.Move);
				}

			base.OnMouseMove (mevent);
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// Cleared before the right-click branch, so no drag can start after any release.
			fDownPos.X = -10;
			// A right click shows the model's menu at the pointer and skips the base mouse-up
			// handling.
			if (mevent.Button == MouseButtons.Right)
				((ToolStripDropDown)this.GetPopupMenu()).Show(this, this.PointToClient(Control.MousePosition));
			else
				base.OnMouseUp (mevent);
		}

		public void ReAlign()
		{
			Parent?.PerformLayout();
		}

		protected ContextMenuStrip GetPopupMenu()
		{
			return fUnionSubQuery.GetPopupMenu();
		}
	}

	#endregion UnionButton

	#region Bracket

	/// <summary>
	/// A label showing a parenthesis for a UnionGroup. It cannot take focus or raise standard
	/// clicks, and starts a drag once the pointer leaves a small box around the press point.
	/// </summary>
	[ToolboxItem(false)]
	internal class Bracket : System.Windows.Forms.Label
	{
		internal UnionGroup fQuery;

		public Bracket(UnionGroup q)
		{
			fQuery = q;
			this.TextAlign = ContentAlignment.MiddleLeft;
			Width = 10;
			this.Font = new System.Drawing.Font("Arial", 11, System.Drawing.FontStyle.Bold);
			AllowDrop = true;
			this.SetStyle(System.Windows.Forms.ControlStyles.Selectable,false);
			SetStyle(System.Windows.Forms.ControlStyles.FixedWidth | System.Windows.Forms.ControlStyles.FixedHeight,true);
			this.SetStyle(System.Windows.Forms.ControlStyles.StandardClick,false);
		}

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;
            // The box is centred on the press point. Example: DragSize 4x4 and a press at (5,5)
            // give a box at (3,3) of size 4x4.
            dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width / 2,
                                                            e.Y - dragSize.Height / 2), dragSize);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Empty marks "no press", which OnMouseMove checks before dragging.
            dragBoxFromMouseDown = Rectangle.Empty;

            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (((e.Button & MouseButtons.Left) == MouseButtons.Left) &&
                dragBoxFromMouseDown != Rectangle.Empty &&
                !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                DoDragDrop(this, DragDropEffects.Move);
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Set on mouse down and cleared on mouse up; Empty means no drag can start.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;

        protected virtual ContextMenuStrip GetPopupMenu()
        {
            return fQuery.GetPopupMenu();
        }

        public void ReAlign()
        {
            // Parent is not null-checked here, unlike the other ReAlign methods.
            Parent.PerformLayout();
        }

	}

	[ToolboxItem(false)]
	internal class LeftBracket : Bracket
	{
		public LeftBracket(UnionGroup q) : base (q)
		{
			this.Text = "(";
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				((ToolStripDropDown)GetPopupMenu()).Show(this, this.PointToClient(Control.MousePosition));
			else
				base.OnMouseUp(e);
		}

        /// <summary>
        /// Accepts itself, the left bracket of a sibling group placed after this one, the right
        /// bracket of this group's parent, and any union button.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.None;
			if (drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				var l = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if((l == this)||
					((l.fQuery.ParentQuery == fQuery.ParentQuery)&&
					(fQuery.ParentQuery.Items.IndexOf(fQuery)
					< fQuery.ParentQuery.Items.IndexOf(l.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			else if(drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				var r = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if(r.fQuery == fQuery.ParentQuery)
					drgevent.Effect = DragDropEffects.Move;
			}
			else if(drgevent.Data.GetDataPresent(typeof(UnionButton)))
				drgevent.Effect = DragDropEffects.Move;

			base.OnDragOver (drgevent);
		}

		protected override ContextMenuStrip GetPopupMenu()
		{
			return this.fQuery.LeftBracketPopupMenu();
		}

        protected override void OnDragDrop(DragEventArgs drgevent)
		{
			// Here a is the group's first occurrence, its left bracket. If the dropped button lies
			// after the bracket, the group's InsertBefore is called. Otherwise the subquery is
			// reparented into this group, looked up again in Items and moved to index 0 so it sits
			// right after the bracket, and the bar is re-laid out.
			if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
			{
				int a, b;
				var arr = new ArrayList();
				var sender = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));
				((UnionNavBar)Parent).BuildList(arr, fQuery.RootQuery);
				a = arr.IndexOf(fQuery);
				b = arr.IndexOf(sender.fUnionSubQuery);
				if (a < b)
					fQuery.InsertBefore(sender.fUnionSubQuery);
				else
				{
					sender.fUnionSubQuery.ParentQuery = fQuery;
					a = fQuery.Items.IndexOf(sender.fUnionSubQuery);
					Helpers.IListMove(fQuery.Items, a, 0);
                    fQuery.RootQuery?.QueryPage.UnionNavBar.ReAlign();
                }
			}
			else if(drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				var sender = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				// Dropping on itself returns early, skipping base.OnDragDrop as well.
				if(sender == this)return;
				if(sender.fQuery == fQuery.ParentQuery)
					sender.fQuery.RemoveFromBegin(fQuery);
				else
					sender.fQuery.AddToBegin(fQuery);
			}
			else if(drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				var sender = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if(sender.fQuery == fQuery.ParentQuery)
					sender.fQuery.RemoveFromEnd(fQuery);
				else
					sender.fQuery.AddToEnd(fQuery);
			}
			base.OnDragDrop (drgevent);
		}
	}

	[ToolboxItem(false)]
	internal class RightBracket : Bracket
	{
		public RightBracket(UnionGroup q) : base (q)
		{
			this.Text = ")";
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				((ToolStripDropDown)GetPopupMenu()).Show(this, this.PointToClient(Control.MousePosition));
			else
				base.OnMouseUp(e);
		}

        /// <summary>
        /// Mirrors LeftBracket: itself, the right bracket of an earlier sibling group, the left
        /// bracket of the parent group, and any button.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.None;
			if (drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				var r = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				if((r == this)||
					((r.fQuery.ParentQuery == fQuery.ParentQuery)&&
					(fQuery.ParentQuery.Items.IndexOf(fQuery)
					> fQuery.ParentQuery.Items.IndexOf(r.fQuery))))
					drgevent.Effect = DragDropEffects.Move;
			}
			else if(drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				var l = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if(l.fQuery == fQuery.ParentQuery)
					drgevent.Effect = DragDropEffects.Move;
			}
			else if(drgevent.Data.GetDataPresent(typeof(UnionButton)))
				drgevent.Effect = DragDropEffects.Move;

			base.OnDragOver (drgevent);
		}

		protected override ContextMenuStrip GetPopupMenu()
		{
			return this.fQuery.RightBracketPopupMenu();
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(UnionButton)))
			{
				int a, b;
				var arr = new ArrayList();
				var sender = (UnionButton)drgevent.Data.GetData(typeof(UnionButton));
				((UnionNavBar)Parent).BuildList(arr, fQuery.RootQuery);
				((UnionNavBar)Parent).FindQueryBounds(arr, fQuery, out b, out a);
				b = arr.IndexOf(sender.fUnionSubQuery);
				// If the button lies after this right bracket, it is reparented into the group and
				// moved to the last index. Otherwise the group's InsertAfter is called.
				if (a < b)
				{
					sender.fUnionSubQuery.ParentQuery = fQuery;
					a = fQuery.Items.IndexOf(sender.fUnionSubQuery);
					Helpers.IListMove(fQuery.Items, a, fQuery.Items.Count - 1);
                    fQuery.RootQuery?.QueryPage.UnionNavBar.ReAlign();
                }
				else
					fQuery.InsertAfter(sender.fUnionSubQuery);
			}
			else if(drgevent.Data.GetDataPresent(typeof(LeftBracket)))
			{
				var sender = (LeftBracket)drgevent.Data.GetData(typeof(LeftBracket));
				if(sender.fQuery == fQuery.ParentQuery)
					sender.fQuery.RemoveFromBegin(fQuery);
				else
					sender.fQuery.AddToBegin(fQuery);
			}
			else if(drgevent.Data.GetDataPresent(typeof(RightBracket)))
			{
				var sender = (RightBracket)drgevent.Data.GetData(typeof(RightBracket));
				// Dropping on itself returns early, skipping base.OnDragDrop as well.
				if(sender == this) return;
				if(sender.fQuery == fQuery.ParentQuery)
					sender.fQuery.RemoveFromEnd(fQuery);
				else
					sender.fQuery.AddToEnd(fQuery);
			}
			base.OnDragDrop (drgevent);
		}
	}

	#endregion Bracket

	#region UnionOperator

	/// <summary>
	/// A 16x16 picture placed before an item that shows the union operator image, and opens an
	/// operator menu on any mouse release.
	/// </summary>
	[ToolboxItem(false)]
	internal class UnionOperator : System.Windows.Forms.PictureBox
	{
        /// <summary>
        /// The owner passed to the constructor must be a QueryBase, or the cast throws.
        /// </summary>
        private readonly QueryBase fQueryBase;

        private string fUnionOperator;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Operator
		{
			get
			{
				return fUnionOperator;
			}
			set
			{
				// An empty string stores "union"; the Text and tooltip change only when
				// UpdateContent runs.
				SetUnionOperator(value);
			}
		}

		private bool fAll;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool All
		{
			get	{ return fAll; }
			set	{ SetAll(value); }
		}

		public UnionOperator(ControlOwner AOwner) : base()
		{
			Width = 16;
			Height = 16;
			fUnionOperator = "union";
			SizeMode = PictureBoxSizeMode.CenterImage;
			fAll = false;
			fQueryBase = (QueryBase)AOwner;
			this.Font = new System.Drawing.Font("Arial", 13, System.Drawing.FontStyle.Bold);
			UpdateContent();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Image image;

            // The image follows the AST's SimpleUnionOperator, not the Operator property. With no
            // provider or no image, the area is filled with the control color.
            if (fQueryBase.QueryBuilder.SyntaxProvider != null)
            {
                string op = fQueryBase.astQueryBase.SimpleUnionOperator;
                image = fQueryBase.QueryBuilder.SyntaxProvider.GetUnionOperatorImage(op);
            }
            else
            {
                image = null;
            }

            if (image != null)
			{
				System.Drawing.GraphicsUnit graphicsUnit = new System.Drawing.GraphicsUnit();
				RectangleF rectf = image.GetBounds(ref graphicsUnit);
				pe.Graphics.DrawImage(image, rectf);
			}
			else
				pe.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);

			base.OnPaint(pe);
		}

        protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop (drgevent);
		}

        protected override void OnDragOver(DragEventArgs drgevent)
		{
			// Always None: the operator never accepts drops.
			drgevent.Effect = DragDropEffects.None;
			base.OnDragOver (drgevent);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			((ToolStripDropDown)GetPopupMenu()).Show(this, new System.Drawing.Point(e.X, e.Y));
			Invalidate();
			base.OnMouseUp (e);
		}

		private void SetAll(bool Value)
		{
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
			if(fUnionOperator != Value)
				if(Value != "")
					fUnionOperator = Value;
				else
					fUnionOperator = "union";
		}

		public void UpdateContent()
		{
			// Takes the operator's second character in lower case, so it needs at least two
			// characters. Example: "union" gives "n", or "na" when All is set; the tooltip becomes
			// "union all".
			var text = char.ToLower(fUnionOperator[1]).ToString();
			if (All)
				text += "a";

			this.Text = text;

			var tipText = fUnionOperator.ToLower(System.Globalization.CultureInfo.InvariantCulture);
			if (All)
				tipText += " all";

			var toolTip = new ToolTip();
			toolTip.SetToolTip(this, tipText);
		}

		/// <summary>
		/// Rebuilds the shared QueryBuilder menu on every open: it clears it and adds each operator
		/// from the syntax provider. The entry matching the current operator (compared upper-cased,
		/// invariant culture) is checked, and each entry uses SetUnionOperatorEvent. The returned
		/// menu is that shared instance.
		/// </summary>
		protected ContextMenuStrip GetPopupMenu()
		{
			var unionOperators = new System.Collections.Generic.List<string>();
			var curUnionOperator = fQueryBase.astQueryBase.SimpleUnionOperator.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			fQueryBase.QueryBuilder.SyntaxProvider.GetUnionOperatorList(unionOperators);
			fQueryBase.QueryBuilder.PopupMenuClear();
			for (int i = 0; i < unionOperators.Count; i++)
				fQueryBase.QueryBuilder.PopupMenuAddItem(null, unionOperators[i], fQueryBase.SetUnionOperatorEvent, false, curUnionOperator == unionOperators[i].ToUpper(System.Globalization.CultureInfo.InvariantCulture), true, null);

			fQueryBase.QueryBuilder.PopupMenuCompleted();

			return fQueryBase.QueryBuilder.PopupMenu;
		}

        public void ReAlign()
        {
            Parent?.PerformLayout();
        }
    }
    #endregion
}
