/*
 * Shows the data behind one dashboard element in a read-only, sortable grid inside a dialog. The
 * constructor styles the controls, shows a spinner and starts a background worker, which fetches
 * the element's data table from StiElementDataCache. When the worker completes, the result is
 * turned into a DataTable, its columns are renamed after the meter expressions and it is bound to
 * the grid; if there is no data, a centered label is shown instead. Header cells are painted by
 * hand with hover colors and a sort arrow, and a header click toggles sorting through the table's
 * DefaultView. The isFormClosing flag stops the completion handler from touching controls after
 * the user has closed the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Design.Dashboard.Viewer
{
    public class StiViewDashboardDataForm : StiForm
    {
        /// <summary>
        /// Set in FormClosing and read by the worker's completion handler, which returns early when
        /// it is true.
        /// </summary>
        private bool isFormClosing;

        /// <summary>
        /// Written on the worker thread in DoWork and read on the UI thread once the worker
        /// completes; stays null if loading threw.
        /// </summary>
        private Stimulsoft.Data.Engine.StiDataTable dataTable;

        private IStiElement element;

        /// <summary>
        /// The DataTable bound to the grid; header clicks sort it through its DefaultView.
        /// </summary>
        private System.Data.DataTable netTable;

        /// <summary>
        /// With sortColumn, holds the current sort state; a click on the same column flips it, and
        /// a click on a new column resets it to ascending.
        /// </summary>
        private bool sortAscending;

        private string sortColumn;

        #region Controls
        private System.ComponentModel.IContainer components;
        private DataGridView dataGrid;
        private CircularProgress progressView;
        private BackgroundWorker workerView;
        private StiLabel labelDataNotFound;
        #endregion

        public StiViewDashboardDataForm(IStiElement element)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;

            InitializeComponent();
            // DoubleBuffered is protected on DataGridView, so it is set by reflection to cut
            // flicker while the header is repainted on every mouse move; it is skipped in remote
            // sessions.
            if (!SystemInformation.TerminalServerSession)
            {
                var pt = dataGrid.GetType();
                var propInfo = pt.GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
                propInfo.SetValue(dataGrid, true, null);
            }

            // In the designer the rest of the setup, including starting the worker, is skipped.
            if (this.DesignMode)
                return;

            this.DoScaling();
            this.DoTheming();
            this.Localize();

            StiSettings.Load();
            StiFormSettings.Load(this);

            this.element = element;

            this.ShowIcon = false;
            this.Icon = StiAppIcons.GetIcon();

            this.InitializeStateOfControls();

            // Started last, so the grid is hidden and the spinner is running before any data
            // arrives.
            this.workerView.RunWorkerAsync();
        }

        private void Localize()
        {
            this.Text = Loc.Get("FormDictionaryDesigner", "ViewQuery");
            this.labelDataNotFound.Text = Loc.Get("Errors", "DataNotFound");
        }

        private void RecalculatePositions()
        {
            // Centers the spinner and the label in the client area, e.g. a width of 1301 and a
            // spinner 139 wide give Left = (1301 - 139) / 2 = 581.
            this.progressView.Left = (ClientSize.Width - this.progressView.Width) / 2;
            this.progressView.Top = (ClientSize.Height - this.progressView.Height) / 2;

            this.labelDataNotFound.Left = (ClientSize.Width - this.labelDataNotFound.Width) / 2;
            this.labelDataNotFound.Top = (ClientSize.Height - this.labelDataNotFound.Height) / 2;

            this.dataGrid.Invalidate();
        }

        private void DoScaling()
        {
            this.dataGrid.ColumnHeadersHeight = StiScaleUI.I(26);
        }

        private void DoTheming()
        {
            this.progressView.BackColor = StiUX.Background;
            this.progressView.ProgressColor = StiUX.Accent;
        }

        private void InitializeStateOfControls()
        {
            this.dataGrid.ReadOnly = true;
            this.dataGrid.Visible = false;
            this.dataGrid.AllowUserToResizeRows = false;
            this.labelDataNotFound.Visible = false;
            this.progressView.IsRunning = true;
            this.progressView.Visible = true;

            // The element's dashboard style supplies the colors used here and again in the cell
            // formatting and header painting handlers.
            var styleIdent = StiDashboardStyleHelper.GetStyle(this.element);
            var tableStyle = StiDashboardStyleHelper.GetTableStyle(styleIdent);
            this.labelDataNotFound.ForeColor = tableStyle.CellForeColor;

            this.dataGrid.CellFormatting += this.TableViewControl_CellFormatting;
            this.dataGrid.CellPainting += this.DataGrid_CellPainting;
            this.dataGrid.ColumnHeaderMouseClick += this.DataGrid_ColumnHeaderMouseClick;
            this.dataGrid.CellMouseMove += DataGrid_CellMouseMove;

            this.dataGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dataGrid.AdvancedCellBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
            this.dataGrid.EnableHeadersVisualStyles = false;
            // The chained assignment gives the form and the grid background the same color.
            this.dataGrid.BackgroundColor = this.BackColor = StiDashboardStyleHelper.GetBackColor(this.element);
            this.dataGrid.RowTemplate.MinimumHeight = StiScaleUI.I20;

            this.dataGrid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dataGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dataGrid.AdvancedColumnHeadersBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
            this.dataGrid.ColumnHeadersDefaultCellStyle.BackColor = tableStyle.HeaderBackColor;
            this.dataGrid.ColumnHeadersDefaultCellStyle.ForeColor = tableStyle.HeaderForeColor;
        }

        /// <summary>
        /// Returns baseName if no column has that name yet, otherwise appends a counter starting at
        /// 2, e.g. with "Sum" and "Sum2" already taken it returns "Sum3".
        /// </summary>
        private string GetColumnName(System.Data.DataTable netTable, string baseName)
        {
            int i = 2;
            string columnName = baseName;
            while (netTable.Columns.Contains(columnName))
            {
                columnName = $"{baseName}{i++}";
            }
            return columnName;
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form sees Escape before the grid
            // does.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.isFormClosing = true;
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the form's settings, such as its size, which the constructor loaded with
            // StiFormSettings.Load.
            StiFormSettings.Save(this);
        }

        private void This_SizeChanged(object sender, EventArgs e)
        {
            this.RecalculatePositions();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.RecalculatePositions();
        }

        private void DataGrid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Row index -1 is the header row; the whole grid is invalidated because header
            // painting reads the cursor position to pick the hover color.
            if (e.RowIndex == -1)
            {
                this.dataGrid.Invalidate();
            }
        }

        private void TableViewControl_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var styleIdent = StiDashboardStyleHelper.GetStyle(this.element);
            var tableStyle = StiDashboardStyleHelper.GetTableStyle(styleIdent);

            // Odd rows get the alternating colors: row 0 uses CellBackColor, row 1 uses
            // AlternatingCellBackColor, row 2 uses CellBackColor again.
            if ((e.RowIndex & 1) == 1)
            {
                e.CellStyle.BackColor = tableStyle.AlternatingCellBackColor;
                e.CellStyle.ForeColor = tableStyle.AlternatingCellForeColor;
                e.CellStyle.SelectionBackColor = tableStyle.SelectedCellBackColor;
                e.CellStyle.SelectionForeColor = tableStyle.SelectedCellForeColor;
            }
            else
            {
                e.CellStyle.BackColor = tableStyle.CellBackColor;
                e.CellStyle.ForeColor = tableStyle.CellForeColor;
                e.CellStyle.SelectionBackColor = tableStyle.SelectedCellBackColor;
                e.CellStyle.SelectionForeColor = tableStyle.SelectedCellForeColor;
            }
        }

        private void DataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only header cells are painted by hand; data cells keep the default painting with the
            // colors from CellFormatting.
            if (e.RowIndex != -1)
            {
                return;
            }

            e.Handled = true;

            var styleIdent = StiDashboardStyleHelper.GetStyle(this.element);
            var tableStyle = StiDashboardStyleHelper.GetTableStyle(styleIdent);

            // Hover is judged from the cursor position at paint time, so it depends on the repaint
            // triggered in DataGrid_CellMouseMove.
            var mouseLoc = this.dataGrid.PointToClient(Cursor.Position);
            bool mouseOverCell = e.CellBounds.Contains(mouseLoc);
            var headerBackColor = mouseOverCell ? tableStyle.HotHeaderBackColor : tableStyle.HeaderBackColor;

            StiDrawing.FillRectangle(e.Graphics, headerBackColor, e.CellBounds);
            TextRenderer.DrawText(e.Graphics, e.Value as string, dataGrid.Font, e.CellBounds, tableStyle.HeaderForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            
            // Draws a line at the left edge of each header cell as its separator.
            StiDrawing.DrawLine(e.Graphics, tableStyle.LineColor, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Left, e.CellBounds.Bottom);

            this.DrawSortArrow(e);
        }

        public void DrawSortArrow(DataGridViewCellPaintingEventArgs e)
        {
            // Returns when the column index is out of range, then draws only for the column that
            // sortColumn names.
            if (dataGrid.Columns.Count <= e.ColumnIndex) return;
            if (this.sortColumn != dataGrid.Columns[e.ColumnIndex].DataPropertyName) return;

            var direction = this.sortAscending ? StiDataSortDirection.ASC : StiDataSortDirection.DESC;

            System.Drawing.Image sortImage = GetSortImage(e, direction);
            int newImageWidth = sortImage.Width;
            int newImageHeight = sortImage.Height;
            // The arrow sits 4 scaled pixels from the left edge of the cell and is centered
            // vertically.
            var rectImage = new Rectangle(e.CellBounds.X + StiScaleUI.I4, e.CellBounds.Y + (e.CellBounds.Height - newImageHeight) / 2, newImageWidth, newImageHeight);
            e.Graphics.DrawImage(sortImage, rectImage);

            rectImage.X = rectImage.X + rectImage.Width - StiScaleUI.I4;
            rectImage.Width = 100000;
        }

        /// <summary>
        /// Picks one of four arrow images from the sort direction and from whether the cursor is
        /// over this header cell.
        /// </summary>
        private System.Drawing.Image GetSortImage(DataGridViewCellPaintingEventArgs e, StiDataSortDirection direction)
        {
            var mouseLoc = this.dataGrid.PointToClient(Cursor.Position);
            bool mouseOverCell = e.CellBounds.Contains(mouseLoc);

            if (direction == StiDataSortDirection.ASC)
            {
                if (!mouseOverCell)
                {
                    return StiReportImages.Actions.SortArrowAscWhite(true);
                }
                else
                {
                    return StiReportImages.Actions.SortArrowAscMouseOverWhite(true);
                }
            }

            if (!mouseOverCell)
            {
                return StiReportImages.Actions.SortArrowDescWhite(true);
            }
            else
            {
                return StiReportImages.Actions.SortArrowDescMouseOverWhite(true);
            }
        }

        private void DataGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == -1) return;

            try
            {
                string columnName = this.dataGrid.Columns[e.ColumnIndex].DataPropertyName;
                // First click on a column sorts ascending, a second click on it sorts descending,
                // a third ascending again; clicking another column starts over at ascending.
                this.sortAscending = columnName != this.sortColumn || !this.sortAscending;
                // The DataView sort string is the column name, with " DESC" appended for
                // descending order.
                this.netTable.DefaultView.Sort = this.sortAscending ? columnName : $"{columnName} DESC";
                this.sortColumn = columnName;
            }
            catch
            {
            }
        }

        private void DataGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError keeps the grid from showing its default error dialog for values
            // it cannot display.
            e.Cancel = true;
        }

        private void WorkerView_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Any exception is swallowed, which leaves dataTable null, so the completion
                // handler shows the "data not found" label.
                this.dataTable = StiElementDataCache.GetOrCreate(this.element, StiDataRequestOption.Meters);
            }
            catch
            {
            }
        }

        private void WorkerView_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.isFormClosing)
            {
                return;
            }

            try
            {
                // Unbinding first means the grid ends up without a data source, and the label is
                // shown, whenever no meters come back.
                this.dataGrid.DataSource = null;
                this.dataGrid.DataMember = null;
                this.progressView.IsRunning = false;
                this.progressView.Visible = false;

                // Data is bound only when the table exists and has at least one meter.
                if (this.dataTable != null && this.dataTable.Meters != null && this.dataTable.Meters.Count > 0)
                {
                    this.netTable = this.dataTable.ToNetTable(false, true, false);

                    for (int i = 0; i < this.netTable.Columns.Count; i++)
                    {
                        var column = this.netTable.Columns[i];
                        try
                        {
                            // Renames each column after the meter at the same index, with a
                            // numeric suffix where names clash; if renaming fails, the column
                            // keeps its old name.
                            column.ColumnName = GetColumnName(this.netTable, this.dataTable.Meters[i].Expression);
                        }
                        catch
                        {
                        }
                    }

                    this.dataGrid.DataSource = this.netTable;

                    int index = 0;
                    foreach (DataGridViewColumn column in this.dataGrid.Columns)
                    {
                        // Widths are scaled for the current DPI before StiTableSizer sizes the
                        // columns.
                        column.Width = StiScaleUI.I(column.Width);
                        column.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        // Numeric columns are right-aligned and all others left-aligned; index
                        // walks netTable.Columns in step with the grid's generated columns.
                        column.CellTemplate.Style.Alignment = this.netTable.Columns[index].DataType.IsNumericType() ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
                        index++;
                    }
                    StiTableSizer.MakeAutoSize(this.dataGrid, false, false, null);
                }
                // The grid and the label are shown exclusively, decided by whether a data source
                // was bound above.
                this.dataGrid.Visible = this.dataGrid.DataSource != null;
                this.labelDataNotFound.Visible = this.dataGrid.DataSource == null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout: builds the controls, hooks the worker, DataError and form event
        /// handlers, and adds the label and spinner before the docked grid.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.dataGrid = new DataGridView();
            this.labelDataNotFound = new StiLabel();
            this.progressView = new CircularProgress();
            this.workerView = new BackgroundWorker();
            ((ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            //
            // dataGrid
            //
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.BorderStyle = BorderStyle.None;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Arial", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGrid.ColumnHeadersHeight = 58;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Arial", 7.875F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrid.Dock = DockStyle.Fill;
            this.dataGrid.Location = new Point(24, 24);
            this.dataGrid.Margin = new Padding(8, 7, 8, 7);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.RowHeadersWidth = 102;
            this.dataGrid.Size = new Size(1253, 1070);
            this.dataGrid.TabIndex = 0;
            this.dataGrid.DataError += this.DataGrid_DataError;
            //
            // labelDataNotFound
            //
            this.labelDataNotFound.AutoSize = true;
            this.labelDataNotFound.Location = new Point(579, 524);
            this.labelDataNotFound.Margin = new Padding(4, 0, 4, 0);
            this.labelDataNotFound.Name = "labelDataNotFound";
            this.labelDataNotFound.Size = new Size(200, 32);
            this.labelDataNotFound.TabIndex = 25;
            this.labelDataNotFound.Text = "DataNotFound";
            this.labelDataNotFound.TextAlign = ContentAlignment.MiddleCenter;
            this.labelDataNotFound.Visible = false;
            //
            // progressView
            //
            this.progressView.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.progressView.Location = new Point(586, 460);
            this.progressView.Margin = new Padding(8, 7, 8, 7);
            this.progressView.Name = "progressView";
            this.progressView.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut;
            this.progressView.Size = new Size(139, 129);
            this.progressView.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressView.TabIndex = 7;
            this.progressView.TabStop = false;
            this.progressView.Visible = false;
            //
            // workerView
            //
            this.workerView.WorkerSupportsCancellation = true;
            this.workerView.DoWork += this.WorkerView_DoWork;
            this.workerView.RunWorkerCompleted += this.WorkerView_RunWorkerCompleted;
            //
            // StiViewDashboardDataForm
            //
            this.AutoScaleDimensions = new SizeF(16F, 31F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1301, 1118);
            this.Controls.Add(this.labelDataNotFound);
            this.Controls.Add(this.progressView);
            this.Controls.Add(this.dataGrid);
            this.KeyPreview = true;
            this.Margin = new Padding(8, 7, 8, 7);
            this.Name = "StiViewDashboardDataForm";
            this.Padding = new Padding(24);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "StiViewDashboardDataForm";
            this.FormClosing += this.This_FormClosing;
            this.FormClosed += this.This_FormClosed;
            this.SizeChanged += this.This_SizeChanged;
            this.KeyDown += this.This_KeyDown;
            ((ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
