/*
 * Provides a small floating editor for a cross-tab: three drag-and-drop lists hold its row, column
 * and summary fields, and every change regenerates the cross-tab's component collection. Build
 * first loads the existing fields into the lists. The drop handlers create new fields from dragged
 * data columns, and UpdateCrossTab then renames them in list order, adds totals, summary headers
 * and titles, and drops any component no list still needs. After that it lays out every cell.
 * UpdateFormSize and UpadteFormPosition fit the window to the list contents and place it beside
 * the cross-tab, and closing without Ok swaps in a clone taken at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.CrossTab
{
    public class StiPivotGridDesignerForm : Form
    {
        #region Member Variables
        /// <summary>
        /// Snapshot of the cross-tab taken before any edit; OnFormClosing puts it back on the page
        /// in place of the edited object unless Ok was pressed.
        /// </summary>
        private StiCrossTab cloneCrossTab;
        /// <summary>
        /// Cache of totals created by this form, keyed by the Guid of the row or column that owns
        /// them, so a field that loses and regains its total gets the same total object back.
        /// </summary>
        private Hashtable CreatedTotals = new Hashtable();
        /// <summary>
        /// Set only by OnOkClick; OnFormClosing reads it to decide whether to keep the edits or
        /// restore cloneCrossTab.
        /// </summary>
        private bool dialogResult = false;

        /// <summary>
        /// Totals gathered during each UpdateCrossTab pass, in list order, so they can be renamed
        /// with consecutive numbers; both lists are cleared at the start of every pass.
        /// </summary>
        private List<StiCrossTotal> rowTotals = new List<StiCrossTotal>();
        private List<StiCrossTotal> colTotals = new List<StiCrossTotal>();
        /// <summary>
        /// Summary headers currently owned by the cross-tab; UpdateCrossTab grows or trims this
        /// list so its count equals the number of summaries, or empties it when there are fewer
        /// than two.
        /// </summary>
        private List<StiCrossSummaryHeader> sumHeaders = new List<StiCrossSummaryHeader>();

        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiGroupLine panelFooter;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Panel panelRows;
        private System.Windows.Forms.Panel panelColumns;
        private System.Windows.Forms.Panel panelSummary;
        internal Stimulsoft.Report.Design.Controls.StiCrossTabListBox listBoxRows;
        private System.Windows.Forms.Label labelRows;
        internal Stimulsoft.Report.Design.Controls.StiCrossTabListBox listBoxColumns;
        private System.Windows.Forms.Label labelColumns;
        internal Stimulsoft.Report.Design.Controls.StiCrossTabListBox listBoxSummary;
        private System.Windows.Forms.Label labelSummary;
        private System.Windows.Forms.Panel panelButtons;
        private Stimulsoft.Controls.StiToolButton toolButtonSummaryDirection;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList ilDirection;
        #endregion

        #region Properties
        /// <summary>
        /// The cross-tab being edited in place; all list changes are applied to it directly.
        /// </summary>
        internal StiCrossTab CrossTab
        {
            get;
            private set;
        }

        /// <summary>
        /// Designer that hosts the cross-tab; used for the report dictionary, drag state, the
        /// property grid and repainting.
        /// </summary>
        internal StiDesignerControl DesignerControl
        {
            get;
            private set;
        }

        internal bool LockRefresh
        {
            get;
            set;
        } = false;
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the designer-time label and tooltip texts with localized strings from the
        /// "FormCrossTabDesigner" category.
        /// </summary>
        private void Localize()
        {
            this.labelColumns.Text = Base.Localization.StiLocalization.Get("FormCrossTabDesigner", "Columns");
            this.labelRows.Text = Base.Localization.StiLocalization.Get("FormCrossTabDesigner", "Rows");
            this.labelSummary.Text = Base.Localization.StiLocalization.Get("FormCrossTabDesigner", "Summary");
            this.toolTip1.SetToolTip(this.toolButtonSummaryDirection, Base.Localization.StiLocalization.Get("FormCrossTabDesigner", "Swap"));
        }

        /// <summary>
        /// Fills the three lists from the cross-tab's existing fields, keeping their order in the
        /// component collection, and collects any existing summary headers into sumHeaders. A value
        /// written as an expression in braces is unwrapped before lookup, so "{Orders.Amount}"
        /// becomes "Orders.Amount". The unwrapped text is used both as the item text and to find
        /// the dictionary column that supplies the item's icon. A value with only one of the two
        /// braces is left unchanged.
        /// </summary>
        private void Build()
        {
            foreach (var comp in CrossTab.Components)
            {
                if (comp is StiCrossSummary || comp is StiCrossColumn || comp is StiCrossRow)
                {
                    if (comp is StiCrossSummary)
                    {
                        var summary = comp as StiCrossSummary;

                        // Summaries are listed by Value, while columns and rows below are listed
                        // by DisplayValue.
                        var value = summary.Value.Value;
                        if (value != null && value.StartsWith("{") && value.EndsWith("}"))
                            value = value.Remove(value.Length - 1, 1).Remove(0, 1);
                        
                        var dataColumn = StiDataColumn.GetDataColumnFromColumnName(DesignerControl.Report.Dictionary, value);
                        listBoxSummary.AddItem(new StiCrossTabItem(summary, value) 
                        { 
                            Icon = StiCrossTabListBox.GetImage(dataColumn)
                        });
                    }

                    if (comp is StiCrossColumn)
                    {
                        var column = comp as StiCrossColumn;
                        
                        var value = column.DisplayValue.Value;
                        if (value != null && value.StartsWith("{") && value.EndsWith("}"))
                            value = value.Remove(value.Length - 1, 1).Remove(0, 1);

                        var dataColumn = StiDataColumn.GetDataColumnFromColumnName(DesignerControl.Report.Dictionary, value);
                        listBoxColumns.AddItem(new StiCrossTabItem(column, value) 
                        { 
                            Icon = StiCrossTabListBox.GetImage(dataColumn)
                        });
                    }

                    if (comp is StiCrossRow)
                    {
                        var row = comp as StiCrossRow;

                        var value = row.DisplayValue.Value;
                        if (value != null && value.StartsWith("{") && value.EndsWith("}"))
                            value = value.Remove(value.Length - 1, 1).Remove(0, 1);
                        
                        var dataColumn = StiDataColumn.GetDataColumnFromColumnName(DesignerControl.Report.Dictionary, value);
                        listBoxRows.AddItem(new StiCrossTabItem(row, value) 
                        { 
                            Icon = StiCrossTabListBox.GetImage(dataColumn)
                        });
                    }
                }
                    
                // Summary headers are not list items; they are tracked separately so
                // UpdateCrossTab can match their count to the summaries.
                var sumHeader = comp as StiCrossSummaryHeader;
                if (sumHeader != null)
                {
                    this.sumHeaders.Add(sumHeader);
                }
            }
        }

        /// <summary>
        /// Repaints the designer so changes to the cross-tab or to highlights show at once.
        /// </summary>
        internal void RefreshElementView()
        {
            this.DesignerControl.Refresh();
        }

        /// <summary>
        /// Wires the same three kinds of handler to each list: a change rebuilds the cross-tab,
        /// drag-enter clears highlights, and a drop of a data column adds a new field.
        /// </summary>
        private void AttachEvents()
        {
            AttachEventsToRows();

            AttachEventsToColumns();

            AttachEventsToSummary();
        }

        private void AttachEventsToRows()
        {
            this.listBoxRows.ElementsChanged += new EventHandler(this.ListBox_ElementsChanged);
            
            this.listBoxRows.ElementsDragEnter += new EventHandler(this.ListBox_ElementsDragEnter);
            
            // On a drop of a dictionary column, builds a row field whose display value and value
            // are both the column path in braces, for example path "Orders.Country" gives
            // "{Orders.Country}". The alias is the column name. The new item goes before the item
            // under the mouse, or at the end when the pointer is over empty space.
            this.listBoxRows.ElementsDragDrop += (a, b) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnDragged(DesignerControl))
                {
                    StiDataColumn dataColumn = StiDragDropColumnHelper.GetDraggedDataColumn(DesignerControl);
                    if (dataColumn == null) return;

                    string path = dataColumn.GetColumnPath();
                    string text = "{" + path + "}";

                    var row = new StiCrossRow
                    {
                        Alias = dataColumn.Name,
                        DisplayValue = { Value = text },
                        Value = { Value = text },
                    };
                    this.CrossTab.ApplyFieldStyle(row);

                    var item = new StiCrossTabItem(row, path)
                    {
                        Icon = StiCrossTabListBox.GetImage(dataColumn)
                    };

                    var itemAtMouse = listBoxRows.GetItemAtMouse();
                    if (itemAtMouse != null)
                    {
                        var index = listBoxRows.Items.IndexOf(itemAtMouse);
                        listBoxRows.InsertItem(index, item);
                    }
                    else
                        listBoxRows.AddItem(item);

                    // The form is resized first so the new item has room before the selection
                    // moves to it.
                    UpdateFormSize();

                    // Only the new field stays selected in the report, so the property grid shows
                    // it alone.
                    this.CrossTab.Report.ResetSelection();
                    row.IsSelected = true;
                    UpdatePropertyGrid();

                    this.DesignerControl.PageView.ResetDragging();

                    // Exactly one list keeps a selected item after a drop: the one that received
                    // it.
                    listBoxColumns.SelectedMeterItem = null;
                    listBoxSummary.SelectedMeterItem = null;
                    listBoxRows.SelectedMeterItem = item;
                    listBoxRows.Focus();

                    // The field exists only in the list so far; this call adds it to the
                    // cross-tab, names it and lays it out.
                    UpdateCrossTab();
                }

                // Runs whether or not a data column was dropped, so drop highlighting never
                // lingers.
                ResetComponentHighlights();
            };

            // Selecting an item in a list refreshes the property grid and the designer view.
            this.listBoxRows.ElementsSelectedChanged += (a, b) =>
            {
                UpdatePropertyGrid();
                RefreshElementView();
            };
        }

        /// <summary>
        /// Same wiring as AttachEventsToRows, but drops create column fields.
        /// </summary>
        private void AttachEventsToColumns()
        {
            this.listBoxColumns.ElementsChanged += new EventHandler(this.ListBox_ElementsChanged);
            
            this.listBoxColumns.ElementsDragEnter += new EventHandler(this.ListBox_ElementsDragEnter);
            
            // Builds a column field with display value and value both set to the braced column
            // path, inserted before the item under the mouse or appended.
            this.listBoxColumns.ElementsDragDrop += (a, b) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnDragged(DesignerControl))
                {
                    StiDataColumn dataColumn = StiDragDropColumnHelper.GetDraggedDataColumn(DesignerControl);
                    if (dataColumn == null) return;

                    string path = dataColumn.GetColumnPath();
                    string text = "{" + path + "}";

                    var column = new StiCrossColumn
                    {
                        Alias = dataColumn.Name,
                        DisplayValue = { Value = text },
                        Value = { Value = text }
                    };
                    this.CrossTab.ApplyFieldStyle(column);

                    var item = new StiCrossTabItem(column, path)
                    {
                        Icon = StiCrossTabListBox.GetImage(dataColumn)
                    };

                    var itemAtMouse = listBoxColumns.GetItemAtMouse();
                    if (itemAtMouse != null)
                    {
                        var index = listBoxColumns.Items.IndexOf(itemAtMouse);
                        listBoxColumns.InsertItem(index, item);
                    }
                    else
                        listBoxColumns.AddItem(item);

                    UpdateFormSize();

                    this.CrossTab.Report.ResetSelection();
                    column.IsSelected = true;
                    UpdatePropertyGrid();

                    this.DesignerControl.PageView.ResetDragging();

                    listBoxRows.SelectedMeterItem = null;
                    listBoxSummary.SelectedMeterItem = null;
                    listBoxColumns.SelectedMeterItem = item;
                    listBoxColumns.Focus();

                    UpdateCrossTab();
                }

                ResetComponentHighlights();
            };

            this.listBoxColumns.ElementsSelectedChanged += (a, b) =>
            {
                UpdatePropertyGrid();
                RefreshElementView();
            };
        }

        /// <summary>
        /// Same wiring as for rows and columns, but drops create summary fields.
        /// </summary>
        private void AttachEventsToSummary()
        {
            this.listBoxSummary.ElementsChanged += new EventHandler(this.ListBox_ElementsChanged);
            
            this.listBoxSummary.ElementsDragEnter += new EventHandler(this.ListBox_ElementsDragEnter);
            
            // A summary field gets only its Value set to the braced column path; it is inserted
            // before the item under the mouse or appended.
            this.listBoxSummary.ElementsDragDrop += (a, b) =>
            {
                if (StiDragDropColumnHelper.IsDataColumnDragged(DesignerControl))
                {
                    StiDataColumn dataColumn = StiDragDropColumnHelper.GetDraggedDataColumn(DesignerControl);
                    if (dataColumn == null) return;

                    string path = dataColumn.GetColumnPath();
                    string text = "{" + path + "}";

                    var summary = new StiCrossSummary
                    {
                        Alias = dataColumn.Name,
                        Value = { Value = text }
                    };
                    this.CrossTab.ApplyFieldStyle(summary);

                    var item = new StiCrossTabItem(summary, path)
                    {
                        Icon = StiCrossTabListBox.GetImage(dataColumn)
                    };

                    var itemAtMouse = listBoxSummary.GetItemAtMouse();
                    if (itemAtMouse != null)
                    {
                        var index = listBoxSummary.Items.IndexOf(itemAtMouse);
                        listBoxSummary.InsertItem(index, item);
                    }
                    else
                        listBoxSummary.AddItem(item);

                    UpdateFormSize();

                    this.CrossTab.Report.ResetSelection();
                    summary.IsSelected = true;
                    UpdatePropertyGrid();

                    this.DesignerControl.PageView.ResetDragging();

                    // Selection moves to the summary list and away from the other two.
                    listBoxRows.SelectedMeterItem = null;
                    listBoxColumns.SelectedMeterItem = null;
                    listBoxSummary.SelectedMeterItem = item;
                    listBoxSummary.Focus();

                    UpdateCrossTab();
                }

                ResetComponentHighlights();
            };

            this.listBoxSummary.ElementsSelectedChanged += (a, b) =>
            {
                UpdatePropertyGrid();
                RefreshElementView();
            };
        }

        /// <summary>
        /// Asks the designer to show the currently selected report components in its property grid.
        /// </summary>
        internal void UpdatePropertyGrid()
        {
            DesignerControl.AddSelectedToPropertyGrid();
        }

        private void KillRightTitle()
        {
            foreach (var comp in CrossTab.Components)
            {
                var title = comp as StiCrossTitle;
                if (title != null && title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                {
                    this.CrossTab.Components.Remove(comp);
                    break;
                }
            }
        }

        /// <summary>
        /// Sizes the form to fit its lists and picks the direction button icon. An empty list is 33
        /// high; otherwise each item adds 29 to a base of 24, so three columns give 3 * 29 + 24 =
        /// 111 and a panel of 144. The rows panel adds 35 instead of 33. Client height is the three
        /// panels plus 45, plus 47 when the direction button panel shows or 5 when it doesn't, and
        /// width is fixed at 300.
        /// </summary>
        private void UpdateFormSize()
        {
            // Image indexes 2 and 3 are the Office 2013 icons and 0 and 1 the others; the first of
            // each pair is used for LeftToRight.
            var imagesIndexesForButtonDirrection = StiOptions.Windows.IsOffice2013Enabled()
                ? (CrossTab.SummaryDirection == StiSummaryDirection.LeftToRight ? 2 : 3)
                : (CrossTab.SummaryDirection == StiSummaryDirection.LeftToRight ? 0 : 1);

            this.toolButtonSummaryDirection.ImageIndex = imagesIndexesForButtonDirrection;

            // The summary direction button only matters with two or more summaries.
            this.panelButtons.Visible = this.listBoxSummary.Items.Count > 1;

            int haeghtColumns = 0;
            if (this.listBoxColumns.Items.Count == 0)
            {
                haeghtColumns = 33;
            }
            else
            {
                haeghtColumns = this.listBoxColumns.Items.Count * 29 + 24;
            }
            this.listBoxColumns.Height = haeghtColumns;
            this.panelColumns.Height = haeghtColumns + 33;

            int haeghtRows = 0;
            if (this.listBoxRows.Items.Count == 0)
            {
                haeghtRows = 33;
            }
            else
            {
                haeghtRows = this.listBoxRows.Items.Count * 29 + 24;
            }
            this.listBoxRows.Height = haeghtRows;
            this.panelRows.Height = haeghtRows + 35;

            int haeghtSummary = 0;
            if (this.listBoxSummary.Items.Count == 0)
            {
                haeghtSummary = 33;
            }
            else
            {
                haeghtSummary = this.listBoxSummary.Items.Count * 29 + 24;
            }
            this.listBoxSummary.Height = haeghtSummary;
            this.panelSummary.Height = haeghtSummary + 33;

            int heightForm = this.panelColumns.Height + this.panelRows.Height + this.panelSummary.Height + 45;
            heightForm += listBoxSummary.Items.Count > 1 ? 47 : 5;
            this.ClientSize = new Size(300, heightForm);
        }

        /// <summary>
        /// Places the form beside the cross-tab on screen, using Size, so it must run after
        /// UpdateFormSize. The cross-tab and page rectangles are turned into screen coordinates in
        /// two steps: first relative to the designer control, then through the current page view.
        /// If the cross-tab's right edge plus the room for an inplace editor button is greater than
        /// the page rectangle's width, the form goes 2 pixels left of the cross-tab; otherwise it
        /// goes 2 pixels right.
        /// </summary>
        private void UpadteFormPosition()
        {
            var formSize = Size;
            var displayRect = StiConvert.RectangleToScreen(this.DesignerControl, this.CrossTab.GetDisplayRectangle());
            displayRect = this.DesignerControl.PageView.GetCurrentPageView().View.RectangleToScreen(displayRect);
            var pageRect = StiConvert.RectangleToScreen(this.DesignerControl, this.CrossTab.Page.GetDisplayRectangle());
            pageRect = this.DesignerControl.PageView.GetCurrentPageView().View.RectangleToScreen(pageRect);

            var buttonNeedSpase = displayRect.Right + StiInplaceEditor.ButtonMargin + StiInplaceEditor.ButtonSize;
            var isGoodOnLeftSide = buttonNeedSpase > pageRect.Width;

            var formPoint = isGoodOnLeftSide
                ? new Point(displayRect.Left - formSize.Width - 2, displayRect.Top)
                : new Point(displayRect.Right + 2, displayRect.Top);

            // Keeps the form's bottom above the primary screen's bottom edge, with a 20 pixel gap.
            if (formPoint.Y + formSize.Height > Screen.PrimaryScreen.Bounds.Bottom)
                formPoint.Y = Screen.PrimaryScreen.Bounds.Bottom - 20 - formSize.Height;

            this.Location = formPoint;
        }

        private bool IsGoodHorizonalFormLocation(Size formSize)
        {
            if (this.Left > 0)
            {
                return this.Left + formSize.Width < Screen.PrimaryScreen.Bounds.Right;
            }
            return false;
        }

        /// <summary>
        /// Clears the highlight state of every component on the cross-tab's page, then repaints. It
        /// does nothing if the cross-tab or its page is missing.
        /// </summary>
        private void ResetComponentHighlights()
        {
            if (CrossTab == null || CrossTab.Page == null)
                return;

            CrossTab.Page.GetComponents().ToList().ForEach(c => c.HighlightState = StiHighlightState.None);

            RefreshElementView();
        }

        /// <summary>
        /// Returns the cached row total for this row Guid, or creates a new styled one, and stores
        /// it back in the cache.
        /// </summary>
        private StiCrossRowTotal CreateRowTotal(string rowGuid)
        {
            var total = CreatedTotals[rowGuid] as StiCrossRowTotal;

            if (total == null)
            {
                total = new StiCrossRowTotal();
                this.CrossTab.ApplyFieldStyle(total);
            }

            CreatedTotals[rowGuid] = total;

            return total;
        }

        /// <summary>
        /// Column counterpart of CreateRowTotal, keyed by the column Guid.
        /// </summary>
        private StiCrossColumnTotal CreateColTotal(string colGuid)
        {
            var total = CreatedTotals[colGuid] as StiCrossColumnTotal;

            if (total == null)
            {
                total = new StiCrossColumnTotal();
                this.CrossTab.ApplyFieldStyle(total);
            }

            CreatedTotals[colGuid] = total;
            colTotals.Add(total);

            return total;
        }

        /// <summary>
        /// Regenerates the cross-tab's component collection from the three lists, then lays out
        /// every cell. It runs after every list change, direction swap and drop, so it must give
        /// the same result when run again on unchanged lists. Each component that should stay is
        /// put into neededComps, and a sweep near the end deletes everything else. This removes
        /// fields whose items were removed from a list, as well as orphaned totals, headers and
        /// titles.
        /// </summary>
        internal void UpdateCrossTab()
        {
            if (this.CrossTab.Report.Designer != null)
                this.CrossTab.Report.Designer.TextAliasesHash.Clear();

            // Both total lists are rebuilt from scratch on each pass.
            this.rowTotals.Clear();
            
            this.colTotals.Clear();
            
            var rows = new List<StiCrossRow>();
            var cols = new List<StiCrossColumn>();
            // Used as a set: a component is kept only if it appears here as a key.
            var neededComps = new Hashtable();
            var rowIndex = 0;
            // Each row is renamed by its position, for example CrossTab1_Row1, CrossTab1_Row2. It
            // is then removed and appended, so after the loop the rows sit at the end of the
            // collection in list order. A row without a total gets one from CreateRowTotal, and
            // the row is linked to it through TotalGuid.
            foreach (StiCrossTabItem item in listBoxRows.Items)
            {
                var row = item.Comp as StiCrossRow;
                
                row.Page = null;
                row.Name = this.CrossTab.Name + "_Row" + (rowIndex + 1).ToString();
                row.Page = this.CrossTab.Page;

                if (this.CrossTab.Components.Contains(row))
                    this.CrossTab.Components.Remove(row);
                
                this.CrossTab.Components.Add(row);

                neededComps[row] = row;
                rows.Add(row);

                var total = row.Total;
                if (total == null)
                {
                    total = CreateRowTotal(row.Guid);

                    row.TotalGuid = total.Guid;

                    this.CrossTab.Components.Add(total);
                }

                neededComps[total] = total;

                this.rowTotals.Add(total);

                rowIndex++;
            }

            var colIndex = 0;
            // Columns are handled like rows: each is renamed by position, moved to the end of the
            // collection in list order, and given a total if it has none.
            foreach (StiCrossTabItem item in listBoxColumns.Items)
            {
                var col = item.Comp as StiCrossColumn;
                
                col.Page = null;
                col.Name = this.CrossTab + "_Column" + (colIndex + 1).ToString();
                col.Page = this.CrossTab.Page;

                if (this.CrossTab.Components.Contains(col))
                    this.CrossTab.Components.Remove(col);
                
                this.CrossTab.Components.Add(col);

                neededComps[col] = col;
                cols.Add(col);

                var total = col.Total;
                if (total == null)
                {
                    total = CreateColTotal(col.Guid);

                    col.TotalGuid = total.Guid;

                    this.CrossTab.Components.Add(total);
                }

                neededComps[total] = total;
                this.colTotals.Add(total);

                colIndex++;
            }

            var sumIndex = 1;
            // Summaries are numbered from 1 and moved to the end of the collection in list order;
            // they have no totals.
            foreach (StiCrossTabItem item in listBoxSummary.Items)
            {
                var sum = item.Comp as StiCrossSummary;
                
                sum.Page = null;
                sum.Name = this.CrossTab.Name + "_Sum" + sumIndex.ToString();
                sum.Page = this.CrossTab.Page;
                neededComps[sum] = sum;

                if (this.CrossTab.Components.Contains(sum))
                    this.CrossTab.Components.Remove(sum);
                
                this.CrossTab.Components.Add(sum);

                sumIndex++;
            }

            var index = 1;
            // With zero or one summary there are no summary headers. With more, headers are
            // removed from the end or appended until their count equals the summary count. New
            // headers are labeled "1", "2" and so on, matching the count at creation. Example:
            // going from two summaries to three appends one header labeled "3" and named with the
            // suffix _SumHeader3.
            if (listBoxSummary.Items.Count < 2)
            {
                foreach (var sumHeader in this.sumHeaders)
                {
                    if (this.CrossTab.Components.Contains(sumHeader))
                        this.CrossTab.Components.Remove(sumHeader);
                }
                
                this.sumHeaders.Clear();
            }
            else if (sumHeaders.Count > listBoxSummary.Items.Count)
            {
                while (sumHeaders.Count > listBoxSummary.Items.Count)
                {
                    var sumHeader = sumHeaders[sumHeaders.Count - 1];

                    if (this.CrossTab.Components.Contains(sumHeader))
                        this.CrossTab.Components.Remove(sumHeader);
                    
                    sumHeaders.RemoveAt(sumHeaders.Count - 1);
                }
            }
            else if (sumHeaders.Count < listBoxSummary.Items.Count)
            {
                while (sumHeaders.Count < listBoxSummary.Items.Count)
                {
                    var sumHeader = new StiCrossSummaryHeader
                    {
                        Text =
                        {
                            Value = (sumHeaders.Count + 1).ToString()
                        },
                    };
                    
                    sumHeader.Page = null;
                    sumHeader.Name = this.CrossTab.Name + "_SumHeader" + (sumHeaders.Count + 1).ToString();
                    sumHeader.Page = this.CrossTab.Page;
                    this.CrossTab.ApplyFieldStyle(sumHeader);

                    this.CrossTab.Components.Add(sumHeader);
                    sumHeaders.Add(sumHeader);
                }
            }

            // Every header that survives the adjustment above must be kept by the final sweep.
            foreach (var sumHeader in this.sumHeaders)
            {
                neededComps[sumHeader] = sumHeader;
            }

            // Totals are renumbered in list order, for example _RowTotal1, _RowTotal2.
            index = 1;
            foreach (StiCrossTotal total in this.rowTotals)
            {
                total.Page = null;
                total.Name = this.CrossTab.Name + "_RowTotal" + (index++).ToString();
                total.Page = this.CrossTab.Page;
            }

            index = 1;
            foreach (StiCrossColumnTotal total in this.colTotals)
            {
                total.Page = null;
                total.Name = this.CrossTab.Name + "_ColTotal" + (index++).ToString();
                total.Page = this.CrossTab.Page;
            }

            // The left and right corner titles exist only when both rows and columns have items.
            bool isColRowNotEmpty = listBoxColumns.Items.Count > 0 && listBoxRows.Items.Count > 0;

            var colTitles = new List<StiCrossTitle>();
            var rowTitles = new List<StiCrossTitle>();
            StiCrossTitle leftTitle = null;
            StiCrossTitle rightTitle = null;
            StiCrossTitle summaryTitle = null;

            // Sorts existing titles by the prefix of TypeOfComponent. Field titles are tied to a
            // field through "Row:" or "Col:" followed by the field name; the corner and summary
            // titles use fixed names.
            foreach (StiCrossField field in this.CrossTab.Components)
            {
                if (field is StiCrossTitle)
                {
                    var title = field as StiCrossTitle;
                    
                    if (title.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                        colTitles.Add(title);
                    
                    if (title.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                        rowTitles.Add(title);
                    
                    if (title.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                        leftTitle = title;
                    
                    if (title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                        rightTitle = title;
                    
                    if (title.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                        summaryTitle = title;
                }
            }

            // Column titles are created or kept only when there are no rows. If rows exist, no
            // column title is added to neededComps, so the sweep deletes existing ones.
            if (listBoxRows.Items.Count == 0)
            {
                foreach (var col in cols)
                {
                    string columnTypeName = "Col:" + col.Name;
                    bool hasTitle = false;
                    
                    // A matching title is removed from the candidates so it can serve only one
                    // column; the break right after is needed because the list being looped over
                    // was just changed.
                    foreach (var title in colTitles)
                    {
                        if (title.TypeOfComponent == columnTypeName)
                        {
                            colTitles.Remove(title);
                            
                            hasTitle = true;
                            
                            neededComps[title] = title;
                            break;
                        }
                    }

                    if (!hasTitle)
                    {
                        string text = string.Empty;
                        
                        // The new title's text is the list item's text for this column.
                        foreach (StiCrossTabItem item in listBoxColumns.Items)
                        {
                            if (item.Comp == col)
                                text = item.ToString();
                        }

                        var title = new StiCrossTitle
                        {
                            Name = col.Name + "_Title",
                            Text = { Value = text },
                            TypeOfComponent = "Col:" + col.Name,
                        };
                        this.CrossTab.ApplyFieldStyle(title);
                        
                        this.CrossTab.Components.Add(title);
                        
                        neededComps[title] = title;
                    }
                }
            }

            // Every row gets a title, matched by "Row:" plus its name; an existing one is reused,
            // otherwise one is created with the list item's text.
            foreach (var row in rows)
            {
                string rowTypeName = "Row:" + row.Name;
                bool hasTitle = false;
                
                foreach (var title in rowTitles)
                {
                    if (title.TypeOfComponent == rowTypeName)
                    {
                        rowTitles.Remove(title);
                        
                        hasTitle = true;
                        
                        neededComps[title] = title;
                        break;
                    }
                }

                if (!hasTitle)
                {
                    string text = string.Empty;
                    
                    foreach (StiCrossTabItem item in listBoxRows.Items)
                    {
                        if (item.Comp == row)
                            text = item.ToString();
                    }

                    var title = new StiCrossTitle
                    {
                        Name = row.Name + "_Title",
                        Text = { Value = text },
                        TypeOfComponent = "Row:" + row.Name,
                    };
                    this.CrossTab.ApplyFieldStyle(title);

                    this.CrossTab.Components.Add(title);

                    neededComps[title] = title;
                }
            }

            //corner cells
            if (leftTitle == null)
            {
                if (isColRowNotEmpty)
                {
                    leftTitle = new StiCrossTitle
                    {
                        Name = this.CrossTab.Name + "_LeftTitle",
                        Text = { Value = string.Empty },
                        TypeOfComponent = "LeftTitle",
                    };
                    this.CrossTab.ApplyFieldStyle(leftTitle);
                    this.CrossTab.Components.Add(leftTitle);
                    neededComps[leftTitle] = leftTitle;
                }
            }
            else
            {
                if (isColRowNotEmpty)
                {
                    neededComps[leftTitle] = leftTitle;
                }
            }

            // A new right title lists every column item, for example columns Country and City give
            // "Country, City". An existing right title keeps its own text.
            if (rightTitle == null)
            {
                if (isColRowNotEmpty)
                {
                    string text = string.Empty;
                    bool first = true;
                    
                    foreach (StiCrossTabItem item in listBoxColumns.Items)
                    {
                        if (!first)
                            text += ", ";
                        
                        text += item.ToString();
                      
                        first = false;
                    }

                    rightTitle = new StiCrossTitle
                    {
                        Name = this.CrossTab.Name + "_RightTitle",
                        TypeOfComponent = "RightTitle",
                        Text = { Value = text }
                    };
                    this.CrossTab.ApplyFieldStyle(rightTitle);

                    this.CrossTab.Components.Add(rightTitle);
                    
                    neededComps[rightTitle] = rightTitle;
                }
            }
            else
            {
                if (isColRowNotEmpty)
                {
                    neededComps[rightTitle] = rightTitle;
                }
            }

            // The summary title is used when at least one of rows and columns is empty and there
            // is at least one summary; text1 joins the summary item texts with ", ".
            var isOnlySummaryNotEmpty = (listBoxColumns.Items.Count == 0 || listBoxRows.Items.Count == 0) && listBoxSummary.Items.Count > 0;
            var text1 = string.Join(", ", System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<StiCrossTabItem>(listBoxSummary.Items), s => s.ToString())));
            
            if (summaryTitle == null)
            {
                if (isOnlySummaryNotEmpty)
                {
                    summaryTitle = new StiCrossTitle
                    {
                        Name = this.CrossTab.Name + "_SummaryTitle",
                        TypeOfComponent = "SummaryTitle",
                        Text = { Value = text1 }
                    };
                    this.CrossTab.ApplyFieldStyle(summaryTitle);
                    
                    this.CrossTab.Components.Add(summaryTitle);
                    
                    neededComps[summaryTitle] = summaryTitle;
                }
            }
            else
            {
                // An existing summary title is overwritten only when it is empty or when one text
                // is a prefix of the other. For example "Amount" becomes "Amount, Count" after a
                // second summary is added, while unrelated text typed by the user is kept.
                if (isOnlySummaryNotEmpty)
                {
                    if (string.IsNullOrEmpty(summaryTitle.Text.Value) || 
                        summaryTitle.Text.Value.StartsWith(text1) || 
                        text1.StartsWith(summaryTitle.Text.Value))
                    {
                        summaryTitle.Text.Value = text1;
                    }

                    neededComps[summaryTitle] = summaryTitle;
                }
            }

            // Removes every component not in neededComps. The index only advances when a component
            // is kept, because RemoveAt shifts the next one into the current slot.
            var k = 0;
            while (k < this.CrossTab.Components.Count)
            {
                var comp = this.CrossTab.Components[k];

                if (neededComps[comp] == null)
                {
                    this.CrossTab.Components.RemoveAt(k);
                }
                else
                {
                    k++;
                }
            }

            RectangleM resultSize = RectangleM.Empty;

            // After the grid is built, each field with a cell position writes its text into that
            // cell. Auto-sizing is then limited to the page size.
            StiCrossTabHelper.BuildCross(this.CrossTab, true);
            
            foreach (StiCrossField field in this.CrossTab.Components)
            {
                if (this.CrossTab.CrossTabInfo.Cross.Fields[field] is Point)
                {
                    Point cell = (Point)this.CrossTab.CrossTabInfo.Cross.Fields[field];
                    this.CrossTab.CrossTabInfo.Cross.SetTextOfCell(cell.X, cell.Y, field.CellText);
                }
            }
            
            this.CrossTab.CrossTabInfo.Cross.MaxWidth = (decimal)this.CrossTab.Page.Width;
            this.CrossTab.CrossTabInfo.Cross.MaxHeight = (decimal)this.CrossTab.Page.Height;
            this.CrossTab.CrossTabInfo.Cross.DoAutoSize();

            // Collects the totals of headers whose IsTotalVisible is false; these totals get a
            // zero-size rectangle below.
            Hashtable hashHeaders = new Hashtable();
            foreach (StiCrossField field in this.CrossTab.Components)
            {
                StiCrossHeader header = field as StiCrossHeader;
                if (header != null && !header.IsTotalVisible)
                {
                    hashHeaders[header.Total] = header.Total;
                }
            }

            // Both offsets are 2 in the units ConvertFromHInches takes, converted into the
            // report's units, and they shift field rectangles inside their cells.
            var padding = this.CrossTab.Report.Unit.ConvertFromHInches(2M);
            var margin = this.CrossTab.Report.Unit.ConvertFromHInches(2M);

            // Gives each placed field the rectangle of its cell, shifted by an offset chosen by
            // the field's kind. When several checks match, the last one wins. For example, a
            // summary title with both rows and columns empty ends with the column-case values:
            // padding across and margin down. Rows, row totals and summaries move down by twice
            // the margin. Columns and column totals move by padding and margin.
            foreach (StiCrossField field in this.CrossTab.Components)
            {
                if (this.CrossTab.CrossTabInfo.Cross.Fields[field] is Point)
                {
                    Point child = (Point)this.CrossTab.CrossTabInfo.Cross.Fields[field];
                    RectangleM rec = this.CrossTab.Report.Unit.ConvertToHInches(StiCrossTabHelper.GetCellRect(this.CrossTab, child.X, child.Y));

                    resultSize.Width = Math.Max(resultSize.Width, rec.Right);
                    resultSize.Height = Math.Max(resultSize.Height, rec.Bottom);

                    // The rectangle is measured in the units ConvertToHInches produces for the
                    // size tracking above, then converted back to report units before it is
                    // assigned.
                    rec = this.CrossTab.Report.Unit.ConvertFromHInches(rec);

                    if (hashHeaders[field] != null)
                    {
                        rec.Width = 0;
                        rec.Height = 0;
                    }

                    decimal padX = 0, padY = 0;

                    var title = field as StiCrossTitle;
                    if (title != null)
                    {
                        if (title.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                        {
                            padX = 0;
                            padY = 0;
                        }

                        if (title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                        {
                            padX = padding;
                            padY = 0;
                        }

                        if (title.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                        {
                            if (listBoxRows.Items.Count == 0)
                            {
                                padX = 0;
                                padY = margin * 2;
                            }

                            if (listBoxColumns.Items.Count == 0)
                            {
                                padX = padding;
                                padY = margin;
                            }
                        }

                        if (title.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                        {
                            padX = 0;
                            padY = margin;
                        }

                        if (title.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                        {
                            padX = 0;
                            padY = margin;
                        }
                    }

                    var row = field as StiCrossRow;
                    if (row != null)
                    {
                        padX = 0;
                        padY = margin * 2;
                    }

                    var rowTotal = field as StiCrossRowTotal;
                    if (rowTotal != null)
                    {
                        padX = 0;
                        padY = margin * 2;
                    }

                    var col = field as StiCrossColumn;
                    if (col != null)
                    {
                        padX = padding;
                        padY = margin;
                    }

                    var colTotal = field as StiCrossColumnTotal;
                    if (colTotal != null)
                    {
                        padX = padding;
                        padY = margin;
                    }

                    var summary = field as StiCrossSummary;
                    if (summary != null)
                    {
                        padX = padding;
                        padY = margin * 2;
                    }

                    var sumHeader = field as StiCrossSummaryHeader;
                    if (sumHeader != null)
                    {
                        // Summary header offsets depend on the direction: with LeftToRight they
                        // get the column offsets, otherwise the row offsets.
                        if (this.CrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
                        {
                            padX = padding;
                            padY = margin;
                        }
                        else
                        {
                            padX = 0;
                            padY = margin * 2;
                        }
                    }

                    rec.X += padX;
                    rec.Y += padY;
                    field.ClientRectangle = rec.ToRectangleD();
                }
            }

            RefreshElementView();
        }

        /// <summary>
        /// Closes without setting dialogResult, so OnFormClosing restores the clone.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            this.dialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Unless Ok was pressed, puts the snapshot back at the same index in the page's component
        /// list, discarding every edit made through this form, and repaints.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.dialogResult)
            {
                var page = this.CrossTab.Page;
                var index = page.Components.IndexOf(this.CrossTab);
                page.Components.RemoveAt(index);
                page.Components.Insert(index, cloneCrossTab);
                DesignerControl.Refresh();
            }
        }

        /// <summary>
        /// KeyPreview is on, so Escape reaches the form even while a list has focus; it closes the
        /// same way as Cancel.
        /// </summary>
        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Swaps the summary direction, rebuilds the layout, and resizes the form, which also
        /// updates the button icon.
        /// </summary>
        private void OnButtonSummaryDirectionClick(object sender, EventArgs e)
        {
            CrossTab.SummaryDirection = CrossTab.SummaryDirection == StiSummaryDirection.LeftToRight
                ? StiSummaryDirection.UpToDown
                : StiSummaryDirection.LeftToRight;
            UpdateCrossTab();
            UpdateFormSize();
        }

        /// <summary>
        /// Shared handler for any list change: rebuild the cross-tab first, then fit the form to
        /// the new item counts.
        /// </summary>
        private void ListBox_ElementsChanged(object sender, EventArgs e)
        {
            UpdateCrossTab();
            UpdateFormSize();
        }

        /// <summary>
        /// Clears highlights on the page when a drag enters any of the lists.
        /// </summary>
        private void ListBox_ElementsDragEnter(object sender, EventArgs e)
        {
            ResetComponentHighlights();
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Disposes the container that owns the image list and tooltip along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods.Component Designer generated code
        /// <summary>
        /// Builds the controls: three docked panels, each holding a label and a list, a panel for
        /// the direction button, and a footer with Ok and Cancel. The form's accept and cancel
        /// buttons are set, and KeyPreview is turned on. The image list's four entries are the
        /// indexes that UpdateFormSize picks for the direction button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiPivotGridDesignerForm));
            this.panelFooter = new Stimulsoft.Controls.StiGroupLine();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.panelRows = new System.Windows.Forms.Panel();
            this.listBoxRows = new Stimulsoft.Report.Design.Controls.StiCrossTabListBox();
            this.labelRows = new System.Windows.Forms.Label();
            this.panelColumns = new System.Windows.Forms.Panel();
            this.listBoxColumns = new Stimulsoft.Report.Design.Controls.StiCrossTabListBox();
            this.labelColumns = new System.Windows.Forms.Label();
            this.panelSummary = new System.Windows.Forms.Panel();
            this.listBoxSummary = new Stimulsoft.Report.Design.Controls.StiCrossTabListBox();
            this.labelSummary = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.toolButtonSummaryDirection = new Stimulsoft.Controls.StiToolButton();
            this.ilDirection = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelFooter.SuspendLayout();
            this.panelRows.SuspendLayout();
            this.panelColumns.SuspendLayout();
            this.panelSummary.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFooter
            // 
            this.panelFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.panelFooter.Controls.Add(this.btOk);
            this.panelFooter.Controls.Add(this.btCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.panelFooter.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.panelFooter.Location = new System.Drawing.Point(0, 494);
            this.panelFooter.Margin = new System.Windows.Forms.Padding(6);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(600, 78);
            this.panelFooter.TabIndex = 8;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(276, 16);
            this.btOk.Margin = new System.Windows.Forms.Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 44);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.OnOkClick);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(436, 16);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 44);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // panelRows
            // 
            this.panelRows.BackColor = System.Drawing.Color.White;
            this.panelRows.Controls.Add(this.listBoxRows);
            this.panelRows.Controls.Add(this.labelRows);
            this.panelRows.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRows.Location = new System.Drawing.Point(0, 0);
            this.panelRows.Name = "panelRows";
            this.panelRows.Size = new System.Drawing.Size(600, 136);
            this.panelRows.TabIndex = 9;
            // 
            // listBoxRows
            // 
            this.listBoxRows.AllowDrop = true;
            this.listBoxRows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxRows.Location = new System.Drawing.Point(24, 62);
            this.listBoxRows.Margin = new System.Windows.Forms.Padding(8);
            this.listBoxRows.Name = "listBoxRows";
            this.listBoxRows.Size = new System.Drawing.Size(552, 64);
            this.listBoxRows.TabIndex = 3;
            // 
            // labelRows
            // 
            this.labelRows.BackColor = System.Drawing.Color.White;
            this.labelRows.ForeColor = System.Drawing.Color.DimGray;
            this.labelRows.Location = new System.Drawing.Point(22, 22);
            this.labelRows.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.labelRows.Name = "labelRows";
            this.labelRows.Size = new System.Drawing.Size(500, 34);
            this.labelRows.TabIndex = 2;
            this.labelRows.Text = "Rows";
            // 
            // panelColumns
            // 
            this.panelColumns.BackColor = System.Drawing.Color.White;
            this.panelColumns.Controls.Add(this.listBoxColumns);
            this.panelColumns.Controls.Add(this.labelColumns);
            this.panelColumns.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelColumns.Location = new System.Drawing.Point(0, 136);
            this.panelColumns.Name = "panelColumns";
            this.panelColumns.Size = new System.Drawing.Size(600, 132);
            this.panelColumns.TabIndex = 10;
            // 
            // listBoxColumns
            // 
            this.listBoxColumns.AllowDrop = true;
            this.listBoxColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxColumns.Location = new System.Drawing.Point(24, 58);
            this.listBoxColumns.Margin = new System.Windows.Forms.Padding(8);
            this.listBoxColumns.Name = "listBoxColumns";
            this.listBoxColumns.Size = new System.Drawing.Size(552, 64);
            this.listBoxColumns.TabIndex = 5;
            // 
            // labelColumns
            // 
            this.labelColumns.BackColor = System.Drawing.Color.White;
            this.labelColumns.ForeColor = System.Drawing.Color.DimGray;
            this.labelColumns.Location = new System.Drawing.Point(23, 8);
            this.labelColumns.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.labelColumns.Name = "labelColumns";
            this.labelColumns.Size = new System.Drawing.Size(500, 34);
            this.labelColumns.TabIndex = 4;
            this.labelColumns.Text = "Columns";
            // 
            // panelSummary
            // 
            this.panelSummary.BackColor = System.Drawing.Color.White;
            this.panelSummary.Controls.Add(this.listBoxSummary);
            this.panelSummary.Controls.Add(this.labelSummary);
            this.panelSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSummary.Location = new System.Drawing.Point(0, 268);
            this.panelSummary.Name = "panelSummary";
            this.panelSummary.Size = new System.Drawing.Size(600, 132);
            this.panelSummary.TabIndex = 11;
            // 
            // listBoxSummary
            // 
            this.listBoxSummary.AllowDrop = true;
            this.listBoxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxSummary.Location = new System.Drawing.Point(24, 58);
            this.listBoxSummary.Margin = new System.Windows.Forms.Padding(8);
            this.listBoxSummary.Name = "listBoxSummary";
            this.listBoxSummary.Size = new System.Drawing.Size(552, 64);
            this.listBoxSummary.TabIndex = 7;
            // 
            // labelSummary
            // 
            this.labelSummary.BackColor = System.Drawing.Color.White;
            this.labelSummary.ForeColor = System.Drawing.Color.DimGray;
            this.labelSummary.Location = new System.Drawing.Point(23, 8);
            this.labelSummary.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new System.Drawing.Size(500, 34);
            this.labelSummary.TabIndex = 6;
            this.labelSummary.Text = "Summary";
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.Color.White;
            this.panelButtons.Controls.Add(this.toolButtonSummaryDirection);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(0, 400);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(600, 94);
            this.panelButtons.TabIndex = 12;
            // 
            // toolButtonSummaryDirection
            // 
            this.toolButtonSummaryDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toolButtonSummaryDirection.Draw3DButton = false;
            this.toolButtonSummaryDirection.DropDownMenu = null;
            this.toolButtonSummaryDirection.HotDragDrop = false;
            this.toolButtonSummaryDirection.ImageIndex = 2;
            this.toolButtonSummaryDirection.ImageList = this.ilDirection;
            this.toolButtonSummaryDirection.Location = new System.Drawing.Point(24, 18);
            this.toolButtonSummaryDirection.Margin = new System.Windows.Forms.Padding(6);
            this.toolButtonSummaryDirection.Name = "toolButtonSummaryDirection";
            this.toolButtonSummaryDirection.Size = new System.Drawing.Size(58, 58);
            this.toolButtonSummaryDirection.TabIndex = 46;
            this.toolButtonSummaryDirection.UseVisualStyleBackColor = false;
            this.toolButtonSummaryDirection.Click += new System.EventHandler(this.OnButtonSummaryDirectionClick);
            // 
            // ilDirection
            // 
            this.ilDirection.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDirection.ImageStream")));
            this.ilDirection.TransparentColor = System.Drawing.Color.Magenta;
            this.ilDirection.Images.SetKeyName(0, "");
            this.ilDirection.Images.SetKeyName(1, "");
            this.ilDirection.Images.SetKeyName(2, "HorizontalDirection.png");
            this.ilDirection.Images.SetKeyName(3, "VerticalDirection.png");
            // 
            // StiPivotGridDesignerForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(600, 572);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelSummary);
            this.Controls.Add(this.panelColumns);
            this.Controls.Add(this.panelRows);
            this.Controls.Add(this.panelFooter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiPivotGridDesignerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CrossTab";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
            this.panelFooter.ResumeLayout(false);
            this.panelRows.ResumeLayout(false);
            this.panelColumns.ResumeLayout(false);
            this.panelSummary.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters here. The clone is taken before anything changes so Cancel can restore it,
        /// and the lists need Designer and Editor set before Build fills them. The summary
        /// direction is inverted before the first layout, and the clone keeps the old value. Events
        /// are attached after Build. UpdateCrossTab then lays out the fields, UpdateFormSize sets
        /// the size that UpadteFormPosition relies on, and the labels are localized last.
        /// </summary>
        public StiPivotGridDesignerForm(StiCrossTab crossTab)
        {
            InitializeComponent();

            if (this.DesignMode)
                return;

            StiSettings.Load();
            StiFormSettings.Load(this, false);

            this.CrossTab = crossTab;
            this.cloneCrossTab = (StiCrossTab)crossTab.Clone();
            this.DesignerControl = crossTab.Report.Designer.DesignerControl as StiDesignerControl;

            this.listBoxRows.Designer = DesignerControl;
            this.listBoxRows.Editor = this;
            this.listBoxColumns.Designer = DesignerControl;
            this.listBoxColumns.Editor = this;
            this.listBoxSummary.Designer = DesignerControl;
            this.listBoxSummary.Editor = this;

            this.CrossTab.SummaryDirection = this.CrossTab.SummaryDirection == StiSummaryDirection.LeftToRight
                ? StiSummaryDirection.UpToDown
                : StiSummaryDirection.LeftToRight;

            Build();
            AttachEvents();
            UpdateCrossTab();
            UpdateFormSize();
            UpadteFormPosition();
            Localize();
        }
        #endregion
    }
}
