/*
 * Shows a data source's fields as a checked list on a diagram pane and turns mouse and key input
 * into query edits. A release on an item's leading square toggles that field in the query's select
 * list. A press elsewhere on an item starts a link drag, which another list on the same pane
 * accepts, adding a link between the two sources' fields. Wheel and vertical scrolling ask the
 * owning control to realign and repaint the pane. Most handlers read the owning DataSourceControl
 * and its pane directly, so that property is expected to be set before the list gets input.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.Data;
using System.ComponentModel;
using System;

#region DataSourceFieldList
namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    internal class DataSourceFieldList : CheckedListBox
    {
        #region PublicProperties
        /// <summary>
        /// Owner whose fDataSource, DiagramPane and query the handlers below act on; it is assigned
        /// only through the DataSourceControl property.
        /// </summary>
        private DataSourceControl fDataSourceControl;

        /// <summary>
        /// Hidden from designer serialization, so this owner reference is never written into
        /// generated designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataSourceControl DataSourceControl
        {
            get { return fDataSourceControl; }
            set { fDataSourceControl = value; }
        }
        #endregion

        #region Constructor
        public DataSourceFieldList()
        {
            TabStop = true;
            // Turning off standard click handling and turning on UserMouse lets the mouse
            // overrides below decide what a click does, instead of the base list's own click
            // processing.
            SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, false);
            SetStyle(ControlStyles.UserMouse, true);
            UpdateStyles();
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            // Items are cleared whatever the value of disposing, before the base control is
            // released.
            Items.Clear();
            base.Dispose(disposing);
        }
        #endregion

        #region Events
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Scrolling moves every row, so the owner is asked to realign and the pane is
            // repainted; WM_VSCROLL in WndProc does the same for scroll-bar use.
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
            // Makes the owner the pane's focused control, which makes SetFocusedControl invalidate
            // the previously focused control.
            DataSourceControl.DiagramPane.FocusedControl = DataSourceControl;
            base.OnGotFocus(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            object obj;
            int pos;

            // The drag payload is the source list itself, placed there by DoDragDrop in
            // OnMouseDown.
            DataSourceFieldList srcField = null;
            if (e.Data.GetDataPresent(typeof(DataSourceFieldList)))
                srcField = (DataSourceFieldList)e.Data.GetData(typeof(DataSourceFieldList));

            // Only drags from a list on the same diagram pane are handled; any other payload
            // leaves e.Effect as the framework set it.
            if ((srcField != null) && (srcField.DataSourceControl.DiagramPane == DataSourceControl.DiagramPane))
            {
                // A row whose obj is null is never a link source, and a list cannot link to itself.
                if (srcField != (object)this && srcField.SelectedIndex >= 0 &&
                    ((TextAndObject)srcField.Items[srcField.SelectedIndex]).obj != null)
                {
                    // Event coordinates are in screen space and are converted to client space
                    // before hit-testing; IndexFromPoint returns -1 when no row is under the
                    // point.
                    pos = IndexFromPoint(PointToClient(new Point(e.X, e.Y)));
                    if (pos != -1)
                    {
                        obj = ((TextAndObject)Items[pos]).obj;
                        // Link is offered only when the target row also carries an object, so both
                        // ends of the link are field rows.
                        e.Effect = obj != null ? DragDropEffects.Link : DragDropEffects.None;
                    }
                    else
                        e.Effect = DragDropEffects.None;
                }
                else
                    e.Effect = DragDropEffects.None;
            }

            base.OnDragOver(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any button selects and focuses the list and marks its owner as focused on the pane
            // before the button is examined.
            Select();
            Focus();
            fDataSourceControl.DiagramPane.FocusedControl = fDataSourceControl;
            fDataSourceControl.DiagramPane.Invalidate();
            if (e.Button == MouseButtons.Left)
            {
                var pos = IndexFromPoint(e.X, e.Y);
                // Left press selects the row under the cursor; pos is -1 on empty space, which
                // clears the selection.
                if (SelectedIndex != pos)
                    SelectedIndex = pos;

                fDataSourceControl.fDataSource.QueryBuilder.UpdateTreePosition(fDataSourceControl.fDataSource);            //FIND IN SQL TREE

                if ((pos != -1) && (e.Button == MouseButtons.Left))
                {
                    // Shifting the row rectangle right by its own height leaves out the leading
                    // square; for example, a row at X=0 with height 16 covers x from 16 onward, so
                    // a press at x=10 starts no drag, while one at x=40 starts a link drag.
                    var r = GetItemRectangle(pos);
                    r.X += r.Height;
                    if (r.Contains(e.X, e.Y))
                        DoDragDrop(this, DragDropEffects.Link);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Right release opens the data source's menu at the cursor, shown on the owning
            // control.
            if (e.Button == MouseButtons.Right)
            {
                fDataSourceControl.fDataSource.GetPopupMenu().Show(fDataSourceControl, PointToClient(MousePosition));
            }
            else
            {
                var pos = IndexFromPoint(e.X, e.Y);
                if (pos == -1)
                    return;

                var r = GetItemRectangle(pos);          //respond to clicking on the LinkButton only
                // Narrowing the row to a square of its own height keeps only the leading button
                // area, the part OnMouseDown excludes; with height 16 only x from 0 to 15 is
                // accepted.
                r.Width = r.Height;
                if (!r.Contains(e.X, e.Y))
                    return;

                CriteriaList list = fDataSourceControl.fDataSource.Query.SelectList;
                CriteriaItem itm;
                // Row 0 stands for all of the source's fields when the syntax provider supports
                // that, and it is stored in the select list with a null field name.
                if ((pos == 0) && (fDataSourceControl.fDataSource.QueryBuilder.SyntaxProvider.IsSupportAllTableFieldsSelection()))
                {
                    if (!GetItemChecked(pos))
                    {
                        // EndUpdate sits in finally so an exception while editing does not leave
                        // the select list in update mode; the same pattern is used below.
                        list.BeginUpdate();
                        try
                        {
                            itm = list.FindField(fDataSourceControl.fDataSource, null);
                            // Reuses an existing entry for the field, or else the last entry when
                            // its expression is empty, so a trailing blank row is filled instead
                            // of a new one being appended; this reads list.Items[list.Count - 1],
                            // so it expects at least one entry.
                            if ((itm == null) && (list.Items[list.Count - 1].astExpression == null))
                            {
                                itm = list.Items[list.Count - 1];
                                itm.SetFieldExpression(fDataSourceControl.fDataSource, null);
                            }
                            if (itm == null)
                                itm = list.AddField(fDataSourceControl.fDataSource, (SQLQualifiedName)null);

                            // Whichever entry was found, filled or added is marked with Select set
                            // to true.
                            itm.Select = true;
                        }
                        finally
                        {
                            list.EndUpdate();
                        }
                    }
                    else
                        list.RemoveFields(fDataSourceControl.fDataSource, null);
                }
                else if (!GetItemChecked(pos))
                {
                    list.BeginUpdate();
                    try
                    {
                        // Rows other than the all-fields row are cast to SQLQualifiedName here, so
                        // their object must be of that type or null.
                        var itemName = (SQLQualifiedName)((TextAndObject)Items[pos]).obj;
                        itm = list.FindField(fDataSourceControl.fDataSource, itemName);
                        if ((itm == null) && (list.Items[list.Count - 1].astExpression == null))
                        {
                            itm = list.Items[list.Count - 1];
                            itm.SetFieldExpression(fDataSourceControl.fDataSource, itemName);
                        }
                        if (itm == null)
                            itm = list.AddField(fDataSourceControl.fDataSource, itemName);

                        itm.Select = true;
                    }
                    finally
                    {
                        list.EndUpdate();
                    }
                }
                else
                    list.RemoveFields(fDataSourceControl.fDataSource, (SQLQualifiedName)((TextAndObject)Items[pos]).obj);
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            object obj;

            DataSourceFieldList srcField = null;
            if (e.Data.GetDataPresent(typeof(DataSourceFieldList)))
                srcField = (DataSourceFieldList)e.Data.GetData(typeof(DataSourceFieldList));

            if ((srcField != null) && (srcField.DataSourceControl.DiagramPane == DataSourceControl.DiagramPane))
            {
                // Source field is the row that was selected when the drag began; OnDragOver
                // offered Link only when both that row and the row under the cursor hold objects.
                obj = ((TextAndObject)srcField.Items[srcField.SelectedIndex]).obj;
                var src = (SQLQualifiedName)obj;
                var pos = IndexFromPoint(PointToClient(new Point(e.X, e.Y)));
                obj = ((TextAndObject)Items[pos]).obj;
                var dst = (SQLQualifiedName)obj;
                // Link runs from the dragged list's data source and field to this list's data
                // source and field, in that order.
                DataSourceControl.fDataSource.Query.AddLink(srcField.DataSourceControl.fDataSource, src, DataSourceControl.fDataSource, dst);
            }

            base.OnDragDrop(e);
        }

        protected ContextMenuStrip GetPopupMenu()
        {                                   //the absence of the menu is intentional!!!
            return null;
        }

        protected override void WndProc(ref Message msg)
        {
            // Key-down messages never reach the base handler except Up and Down, because this
            // branch returns; any other key is swallowed here.
            if (msg.Msg == 0x100) //WM_KEYDOWN
            {
                // Delete closes the whole data source control, but only while focus is inside it.
                if ((msg.WParam.ToInt32() == 46) && (DataSourceControl.ContainsFocus))      //  <DEL>
                    DataSourceControl.Close();
                else if ((msg.WParam.ToInt32() == 32) || (msg.WParam.ToInt32() == 13))    // <SPACE> and <ENTER> - the same as clicking on LinkButton 
                {
                    if (SelectedIndex != -1)
                    {
                        var r = GetItemRectangle(SelectedIndex);
                        r.Width = r.Height;
                        // Simulates a left release one pixel inside the row's button square, so
                        // Space and Enter toggle the field exactly as a click would, then raises a
                        // Down key event.
                        OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, r.Left + 1, r.Top + 1, 0));
                        OnKeyDown(new KeyEventArgs(Keys.Down));
                    }
                }
                else if ((msg.WParam.ToInt32() == 38) || (msg.WParam.ToInt32() == 40))      // scroll, CursorUp and CursorDown
                    base.WndProc(ref msg);
                return;
            }
            else if (msg.Msg == 0x102) //WM_CHAR
            {
                if (msg.WParam.ToInt32() == 32)       //prohibit SPACE to draw its mark on each entering
                    return;
            }
            else if (msg.Msg == 0x115) //WM_VSCROLL
            {
                if (DataSourceControl != null)
                {
                    // Same realign and repaint as OnMouseWheel, here for scroll-bar scrolling.
                    DataSourceControl.RequestAlign();
                    if (DataSourceControl.DiagramPane != null)
                        DataSourceControl.DiagramPane.Invalidate();
                }
            }

            base.WndProc(ref msg);
        }
        #endregion
    }
}
#endregion
