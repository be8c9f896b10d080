/*
 * Shows one data source as a small child tool window on a query diagram, with a checked list of
 * its fields. DataSourceControl is the frame: it sizes itself to the field list, snaps to a grid
 * when moved, and asks its parent to relayout and repaint links whenever it moves or resizes.
 * Caption clicks, double-clicks and right-clicks reach it through WndProc. Closing the window
 * disposes the owning DataSource inside a query update. DataSourceFieldList is the body: a click
 * on a row's checkbox square adds or removes that field in the query's select list, and dragging a
 * field onto a field of another list on the same pane creates a link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Stimulsoft.Database
{
    /// <summary>
    /// Child window for one data source; the constructor makes it a non-top-level form so a
    /// DiagramPane can host it like any other control.
    /// </summary>
    [ToolboxItem(false)]
    class DataSourceControl : Form
    {
        /// <summary>
        /// Window messages for the non-client area (caption and frame), handled in WndProc.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int WM_NCLBUTTONDBLCLK = 0xA3;
        private const int WM_NCRBUTTONUP = 0xA5;

        #region Designer
        /// <summary>
        /// The owning data source; OnFormClosing disposes it and sets this field to null.
        /// </summary>
        internal DataSource fDataSource;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DiagramPane DiagramPane
        {
            get { return fDiagramPane; }
            set { fDiagramPane = value; }
        }

        internal DataSourceFieldList FieldList
        {
            get { return fFieldList; }
        }

        private DiagramPane fDiagramPane;
        private DataSourceFieldList fFieldList;
        /// <summary>
        /// Set at the start of Dispose so that SetOptimalHeight stops resizing a window that is
        /// being torn down.
        /// </summary>
        private bool fIsDisposing;
        private System.ComponentModel.Container components;

        public DataSourceControl(DataSource AOwner)
        {
            DoubleBuffered = true;

            InitializeComponent();

            // The list needs this back-reference before any of its handlers run, because they
            // reach the pane and the data source through it.
            fFieldList.DataSourceControl = this;

            // A non-top-level form can be added to a DiagramPane's Controls and positioned in pane
            // coordinates.
            TopLevel = false;
            // The frame itself is not focusable, so focus goes to the field list, which reports
            // focus to the pane.
            SetStyle(ControlStyles.Selectable, false);

            fDataSource = AOwner;
            // This must run after InitializeComponent, because it reads the item height of the
            // list created there.
            UpdateMinHeight();
        }

        protected override void Dispose(bool disposing)
        {
            fIsDisposing = true;

            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fFieldList = new DataSourceFieldList();
            this.SuspendLayout();
            // 
            // fFieldList
            // 
            this.fFieldList.AllowDrop = true;
            this.fFieldList.BorderStyle = BorderStyle.None;
            this.fFieldList.DataSourceControl = null;
            this.fFieldList.Dock = DockStyle.Fill;
            this.fFieldList.IntegralHeight = false;
            this.fFieldList.Location = new Point(0, 0);
            this.fFieldList.Name = "fFieldList";
            this.fFieldList.Size = new System.Drawing.Size(128, 148);
            this.fFieldList.TabIndex = 0;
            this.fFieldList.ThreeDCheckBoxes = true;
            // 
            // DataSourceControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(128, 148);
            this.Controls.Add(this.fFieldList);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new Size(64, 39);
            this.Name = "DataSourceControl";
            this.Text = "DataSourceControl";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion // Designer

        /// <summary>
        /// The minimum height is the frame border plus the caption plus one list row plus one
        /// pixel, so a shrunk window still shows its caption and one field; the minimum width stays
        /// 64.
        /// </summary>
        protected void UpdateMinHeight()
        {
            MinimumSize = new Size(64, SystemInformation.FrameBorderSize.Height +
                SystemInformation.ToolWindowCaptionHeight + fFieldList.ItemHeight + 1);
        }
        #region General functions

        /// <summary>
        /// Sets the client height to item height times item count, capped at MaxDiagramObjectHeight
        /// unless that is -1. For example, 13 px rows times 20 items gives 260, and a cap of 200
        /// gives 200. Returns the outer Height from before the change, or 0 while disposing.
        /// </summary>
        public int SetOptimalHeight()
        {
            if (fIsDisposing)
                return 0;
            int oldHeight = Height;
            if (fDataSource.QueryBuilder.MaxDiagramObjectHeight == -1)
                ClientSize = new Size(ClientSize.Width,
                    fFieldList.ItemHeight * fFieldList.Items.Count);
            else
                if (fFieldList.ItemHeight * fFieldList.Items.Count < 
                    fDataSource.QueryBuilder.MaxDiagramObjectHeight)
                    ClientSize = new Size(ClientSize.Width,
                        fFieldList.ItemHeight * fFieldList.Items.Count);
                else
                    ClientSize = new Size(ClientSize.Width,
                        fDataSource.QueryBuilder.MaxDiagramObjectHeight);
            return oldHeight;
        }

        public void TuneSize()
        {
            SetOptimalHeight();
            // The height is set first, so the fixed default width is applied to the client size
            // that results.
            ClientSize = new Size(fDataSource.QueryBuilder.DefaultDiagramObjectWidth, ClientSize.Height);
        }

        /// <summary>
        /// Returns the rectangle of the row that holds AField, in this form's client coordinates,
        /// for anchoring link ends. If AField is null or not found, it returns the caption strip
        /// above the client area.
        /// </summary>
        public Rectangle CalcFieldRect(SQLQualifiedName AField, bool WithWindowFrame)
        {
            Rectangle Result;
            int Index;
            int Junk = -1;
            int i;
            LTRBRectangle R;

            if (AField != null)
                for (i = 0; i < fFieldList.Items.Count; i++)
                {
                    object obj = ((TextAndObject)fFieldList.Items[i]).obj;
                    // The "*" row carries a null object, so it can never match a field.
                    if (obj != null)
                        if (fDataSource.QueryBuilder.SyntaxProvider.
                            CompareQualifiedNames(AField, (SQLQualifiedName)obj) == 0)
                        {
                            Junk = i;
                            break;
                        }
                }
            Index = Junk;

            if (Index != -1)
            {
                R = new LTRBRectangle(fFieldList.GetItemRectangle(Index));
                // The row spans the list's full width, and its top and bottom are clamped to the
                // list's visible height, so a link to a row that has scrolled out of view ends at
                // the list's edge.
                R.Left = fFieldList.Left;
                R.Right = R.Left + fFieldList.Width;
                if (R.Top < 0)
                    R.Top = 0;
                if (R.Bottom < 0)
                    R.Bottom = 0;
                if (R.Bottom > fFieldList.Top + fFieldList.Height)
                    R.Bottom = fFieldList.Top + fFieldList.Height;
                if (R.Top > fFieldList.Top + fFieldList.Height)
                    R.Top = fFieldList.Top + fFieldList.Height;
                Result = Rectangle.FromLTRB(R.Left, R.Top, R.Right, R.Bottom);
                // GetItemRectangle works in list coordinates; going through screen coordinates
                // converts the rectangle to the form's client area.
                Result = fFieldList.RectangleToScreen(Result);
                Result = RectangleToClient(Result);
            }
            else
            {
                // Falls back to the caption bar: from minus the caption height to 0, across the
                // client width.
                Result = Rectangle.FromLTRB(0, -SystemInformation.ToolWindowCaptionHeight,
                    ClientSize.Width, 0);
            }
            // Widens the rectangle by one frame border on each side. With a 4 px border and a
            // width of 128, X moves back by 4 and the width becomes 136.
            if (WithWindowFrame)
            {
                Result.X = Result.X - SystemInformation.FrameBorderSize.Width;
                Result.Width = Result.Width + SystemInformation.FrameBorderSize.Width * 2;
            }

            return Result;
        }
        #endregion // General functions

        #region CMDIChild functions

        /// <summary>
        /// Setting Text redraws the caption with the data source's current caption.
        /// </summary>
        public void RepaintNonClientArea()
        {
            Text = fDataSource.Caption;
        }

        #endregion // CMDIChild functions

        #region WMMove, WMSize

        /// <summary>
        /// Snaps the location down to the snap grid. X 37 with a snap width of 10 gives 30. A zero
        /// snap dimension becomes 1, which leaves that axis unsnapped.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            if (fDataSource != null && fDataSource.QueryBuilder.SnapDiagramObjects)
            {
                if (!fDataSource.QueryBuilder.SnapSize.IsEmpty)
                {
                    int x = (Location.X) % (fDataSource.QueryBuilder.SnapSize.Width == 0 ? 1 :
                        fDataSource.QueryBuilder.SnapSize.Width);
                    int y = (Location.Y) % (fDataSource.QueryBuilder.SnapSize.Height == 0 ? 1 :
                        fDataSource.QueryBuilder.SnapSize.Height);

                    Point NewPos = new Point(Location.X - x, Location.Y - y);
  
                    // Setting Location raises another move. On that pass the position is already
                    // on the grid, so this check ends the recursion.
                    if (Location != NewPos)
                     Location = NewPos;
                }
            }
            base.OnMove(e);
        }

        #endregion // WMMove, WMSize

        #region Component event handlers

        protected override void OnSizeChanged(EventArgs e)
        {
            // Moving or resizing changes link endpoints: the parent's layout realigns link
            // controls, and the invalidate repaints the links drawn on the pane.
            RequestAlign();
        	if (DiagramPane != null)
		       DiagramPane.Invalidate();
            base.OnSizeChanged(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            RequestAlign();
        	if (DiagramPane != null)
		       DiagramPane.Invalidate();
            base.OnLocationChanged(e);
        }

        public void RequestAlign()
        {
            if (Parent != null)
                Parent.PerformLayout();
        }

        /// <summary>
        /// Focus is moved to the pane, and the pane's focus pointer is cleared, before the data
        /// source is disposed. The query builder is captured first because fDataSource is set to
        /// null inside the try block, while EndUpdate still needs the builder.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (ContainsFocus)
                DiagramPane.Focus();
            if (DiagramPane.FocusedControl == this)
                DiagramPane.FocusedControl = null;
            QueryBuilder aqb = fDataSource.QueryBuilder;
            aqb.Query.BeginUpdate();
            try
            {
                fDataSource.Dispose();
                fDataSource = null;
            }
            finally
            {
                aqb.Query.EndUpdate();
            }
            
            base.OnFormClosing(e);
        }
        #endregion

        #region Windows message functions

        /// <summary>
        /// A left press on the caption activates this window and marks it focused on the pane. A
        /// double-click on the caption opens the properties editor and returns without calling
        /// base, so the default caption double-click handling does not run. A right release on the
        /// caption shows the data source's menu at the cursor.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if ( m.Msg == WM_NCLBUTTONDOWN)
            {
                fFieldList.Select();
                fFieldList.Focus();
                BringToFront();
                DiagramPane.FocusedControl = this;
                DiagramPane.Invalidate();
            }
            else
                if ( m.Msg == WM_NCLBUTTONDBLCLK)
                {
                    fDataSource.EditProps(FormStartPosition.CenterParent);
                    return;
                }
                else
                    if (m.Msg == WM_NCRBUTTONUP)
                    {
                        fDataSource.GetPopupMenu().Show(this,
                            this.PointToClient(Control.MousePosition));
                    }
            base.WndProc(ref m);
        }

        #endregion // Windows message functions

        #region Reload Field list
        /// <summary>
        /// Rebuilds the rows from metadata. When the syntax provider supports selecting all fields,
        /// row 0 is a "*" entry with a null object, which is why other code treats index 0 and null
        /// objects specially. The layout request afterwards realigns links to the new rows.
        /// </summary>
        public void ReloadFieldList(BaseSyntaxProvider ASyntaxProvider, MetadataFieldList AFieldList)
        {
            FieldList.BeginUpdate();
            try
            {
                FieldList.Items.Clear();
                if (ASyntaxProvider.IsSupportAllTableFieldsSelection())
                    FieldList.Items.Add(new TextAndObject("*", null));
                for (int i = 0; i < AFieldList.Count; i++)
                    FieldList.Items.Add(new TextAndObject(AFieldList[i].Name.QualifiedNameWithoutQuotes,
                        AFieldList[i].Name));
            }
            finally
            {
                FieldList.EndUpdate();
            }
            RequestAlign();
        }
        #endregion // Reload Field list
    }
    #region class DataSourceFieldList

    
    /// <summary>
    /// Checked list of a data source's fields whose mouse and key handling edits the query's select
    /// list and links.
    /// </summary>
    [ToolboxItem(false)]
    class DataSourceFieldList : CheckedListBox
    {
        /// <summary>
        /// Key, character and vertical-scroll messages intercepted in WndProc.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int WM_CHAR = 0x102;
        private const int WM_VSCROLL = 0x115;

        #region Designer

        private DataSourceControl fDataSourceControl;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataSourceControl DataSourceControl
        {
            get { return fDataSourceControl; }
            set { fDataSourceControl = value; }
        }

        public DataSourceFieldList()
        {
            TabStop = true;
            // Turns off the built-in click and double-click events and marks the control as doing
            // its own mouse processing; the mouse handlers below act on the query instead.
            SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, false);
            SetStyle(ControlStyles.UserMouse, true);
            UpdateStyles();
        }

        protected override void Dispose(bool disposing)
        {
            Items.Clear();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Scrolling moves rows, so link endpoints must be realigned and the pane repainted.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (DataSourceControl != null)
            {
                DataSourceControl.RequestAlign();
                if (DataSourceControl.DiagramPane != null)
                    DataSourceControl.DiagramPane.Invalidate();
            }
            base.OnMouseWheel(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            DataSourceControl.DiagramPane.FocusedControl = DataSourceControl;
            base.OnGotFocus(e);
        }

        /// <summary>
        /// The drag shows a link effect only when all of these hold: the data is a field list on
        /// the same pane, the list is not this one, its selected row is a real field, and the row
        /// under the cursor here is also a real field. If the data is not a field list, the effect
        /// is left as it is.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            object obj;
            int i;
            DataSourceFieldList tmp_dsfl = null;
            if (e.Data.GetDataPresent(typeof(DataSourceFieldList)))
                tmp_dsfl = (DataSourceFieldList)(e.Data.GetData(typeof(DataSourceFieldList)));
            if (tmp_dsfl != null)
                if (tmp_dsfl.DataSourceControl.DiagramPane == DataSourceControl.DiagramPane)
                    if ((tmp_dsfl != this) && (tmp_dsfl.SelectedIndex >= 0) &&
                        (((TextAndObject)tmp_dsfl.Items[tmp_dsfl.SelectedIndex]).obj != null))
                    {
                        i = IndexFromPoint(PointToClient(new Point(e.X, e.Y)));
                        if (i != -1)
                        {
                            obj = ((TextAndObject)Items[i]).obj;
                            e.Effect = obj != null ? DragDropEffects.Link : DragDropEffects.None;
                        }
                        else
                            e.Effect = DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.None;
            base.OnDragOver(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Select();
            this.Focus();
            fDataSourceControl.DiagramPane.FocusedControl = fDataSourceControl;
            fDataSourceControl.DiagramPane.Invalidate();
            // A left press selects the row under the cursor; an index of -1 clears the selection.
            // The tree position is then updated to this data source.
            if (e.Button == MouseButtons.Left)
            {
            	int Index = IndexFromPoint(e.X, e.Y);
	            if (SelectedIndex != Index)
	                SelectedIndex = Index;
	            fDataSourceControl.fDataSource.QueryBuilder.UpdateTreePosition(fDataSourceControl.fDataSource);

                if (Index != -1)
                    if (e.Button == MouseButtons.Left)
                    {
                        // Shifting the row rectangle right by its height skips the square checkbox
                        // area. With 16 px rows, a press from x 16 onwards starts a link drag,
                        // while a press on the checkbox is left to OnMouseUp.
                        Rectangle R = GetItemRectangle(Index);
                        R.X += R.Height;
                        if (R.Contains(e.X, e.Y))
                            DoDragDrop(this, DragDropEffects.Link);
                    }
            }
        }

        /// <summary>
        /// A right release shows the data source's menu. A left release toggles the field's place
        /// in the select list, but only inside the checkbox square (width equals row height). A
        /// checked field is removed. An unchecked field reuses its existing entry, or else the last
        /// select row if that row has no expression, or else a newly added row; it is then marked
        /// Select.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                fDataSourceControl.fDataSource.GetPopupMenu().Show(fDataSourceControl,
                    this.PointToClient(Control.MousePosition));
                return;
            }

            int Index = IndexFromPoint(e.X, e.Y);
            if (Index == -1)
                return;
            Rectangle R = GetItemRectangle(Index);
            R.Width = R.Height;
            if (!R.Contains(e.X, e.Y))
                return;

            CriteriaItem ci;
            // The last-row reuse below reads sl.Items[sl.Count - 1], so the select list must have
            // at least one row here.
            CriteriaList sl = fDataSourceControl.fDataSource.Query.SelectList;

	        // Row 0 is the "*" entry when all-fields selection is supported, and a null field
	        // stands for it in the select list calls.
	        if (Index == 0 && fDataSourceControl.fDataSource.QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection())
	        {
	            if (GetItemChecked(Index))
	                sl.RemoveFields(fDataSourceControl.fDataSource, null);
	            else
	            {
	                // BeginUpdate and EndUpdate batch the find, reuse or add, and Select steps
	                // into one change of the select list.
	                sl.BeginUpdate();
	                try
	                {
	                    ci = sl.FindField(fDataSourceControl.fDataSource, null);
	                    if (ci == null && sl.Items[sl.Count - 1].astExpression == null)
	                    {
		                    ci = sl.Items[sl.Count - 1];
		                    ci.SetFieldExpression(fDataSourceControl.fDataSource, null);
	                    }
	                    if (ci == null)
		                    ci = sl.AddField(fDataSourceControl.fDataSource, (SQLQualifiedName)null);
	                    ci.Select = true;
	                }
	                finally
	                {
	                    sl.EndUpdate();
	                }
	            }
	        }
            else
            {
	            if (GetItemChecked(Index))
                    sl.RemoveFields(fDataSourceControl.fDataSource, (SQLQualifiedName)((TextAndObject)Items[Index]).obj);
	            else
	            {
	                sl.BeginUpdate();
	                try
	                {
		                var aField = (SQLQualifiedName)((TextAndObject)Items[Index]).obj;
		                ci = sl.FindField(fDataSourceControl.fDataSource, aField);
		                if (ci == null && sl.Items[sl.Count - 1].astExpression == null)
		                {
			                ci = sl.Items[sl.Count - 1];
			                ci.SetFieldExpression(fDataSourceControl.fDataSource, aField);
		                }
		                if (ci == null)
			                ci = sl.AddField(fDataSourceControl.fDataSource, aField);
                        ci.Select = true;
	                }
	                finally
	                {
	                    sl.EndUpdate();
	                }
	            }
            }
        }

        /// <summary>
        /// Creates a query link with the source list's selected field as the left side and the
        /// field under the drop point as the right side. Only lists on the same pane are linked.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            object obj;
            SQLQualifiedName leftField, rightField;
            int Index;
            DataSourceFieldList tmp_dsfl = null;
            if (e.Data.GetDataPresent(typeof(DataSourceFieldList)))
                tmp_dsfl = (DataSourceFieldList)(e.Data.GetData(typeof(DataSourceFieldList)));
            if (tmp_dsfl != null)
                if (tmp_dsfl.DataSourceControl.DiagramPane == DataSourceControl.DiagramPane)
                {
                    obj = ((TextAndObject)tmp_dsfl.Items[tmp_dsfl.SelectedIndex]).obj;
                    leftField = (SQLQualifiedName)obj;
                    Index = IndexFromPoint(PointToClient(new Point(e.X, e.Y)));
                    obj = ((TextAndObject)Items[Index]).obj;
                    rightField = (SQLQualifiedName)obj;
                    this.DataSourceControl.fDataSource.Query.AddLink(tmp_dsfl.DataSourceControl.fDataSource,
                        leftField, this.DataSourceControl.fDataSource, rightField);
                }
            base.OnDragDrop(e);
        }

        protected ContextMenuStrip GetPopupMenu()
        {
            return null;
        }

        /// <summary>
        /// On key down: Delete closes the whole data source window when focus is inside it. Space
        /// and Enter simulate a left release one pixel inside the selected row's checkbox square to
        /// toggle the field, then raise a Down key event. Up and Down reach the base list. Every
        /// other key-down is swallowed.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_KEYDOWN)
            {
                if (msg.WParam.ToInt32() == (int)Keys.Delete && DataSourceControl.ContainsFocus)
                    DataSourceControl.Close();
                else
                    if ((msg.WParam.ToInt32() == (int)Keys.Space) || (msg.WParam.ToInt32() == (int)Keys.Enter))
                    {
                        if (SelectedIndex != -1)
                            {
                            Rectangle R = GetItemRectangle(SelectedIndex);
                            R.Width = R.Height;
                            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, R.Left + 1, R.Top + 1, 0));
                            OnKeyDown(new KeyEventArgs(Keys.Down));
                            }
                    }
                    else
                        if ((msg.WParam.ToInt32() == (int)Keys.Up) || (msg.WParam.ToInt32() == (int)Keys.Down))
                            base.WndProc(ref msg);
                return;
            }
            else if (msg.Msg == WM_CHAR)
                {
                    // Swallowing the Space character keeps the base list from toggling the check
                    // itself; the toggle is already handled on key down.
                    if (msg.WParam.ToInt32() == (int)Keys.Space)
                        return;
                }
                else if (msg.Msg == WM_VSCROLL)
                    {
                        // Scroll-bar scrolling moves rows just as the mouse wheel does, so links
                        // are realigned and repainted.
                        if (DataSourceControl != null)
                        {
                            DataSourceControl.RequestAlign();
                            if (DataSourceControl.DiagramPane != null)
                                DataSourceControl.DiagramPane.Invalidate();
                        }
                    }
            base.WndProc (ref msg);
        }

        #endregion
    }
    #endregion // class DataSourceFieldList
}
