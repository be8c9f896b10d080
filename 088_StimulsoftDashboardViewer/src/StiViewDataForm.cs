/*
 * Shows the data behind one dashboard element in a read-only grid styled after that element. The
 * constructor sets up the controls and starts a background worker. The worker's DoWork fetches the
 * element's data table. RunWorkerCompleted then converts it to a DataTable, removes some columns,
 * binds it, labels the headers, aligns the columns and sizes them. Cell formatting and custom
 * painting read colors and fonts from the element's style on every call. Header clicks change the
 * sort of the bound table's default view, and the painting code draws an arrow on the sorted
 * column.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Images;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Drawing.Painters.Table;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Controls;

namespace Stimulsoft.Dashboard.Viewer
{
    public class StiViewDataForm : StiForm
    {
        #region Fields
        /// <summary>
        /// Set in FormClosing and checked in RunWorkerCompleted, so that a worker that finishes
        /// after the user closes the form leaves the controls alone.
        /// </summary>
        private bool isFormClosing;
        /// <summary>
        /// Filled on the worker thread by DoWork and read on the UI thread once the worker
        /// completes; it stays null if loading throws.
        /// </summary>
        private StiDataTable dataTable;
        /// <summary>
        /// The table bound to the grid; header clicks sort through its DefaultView, so it must be
        /// assigned before any header can be clicked.
        /// </summary>
        private DataTable netTable;
        /// <summary>
        /// The dashboard element whose data and style the form shows; all styling lookups go
        /// through it.
        /// </summary>
        private IStiElement element;
        /// <summary>
        /// Together with sortColumn, this records the current sort so that header clicks can toggle
        /// it and header painting can draw the arrow.
        /// </summary>
        private bool sortAscending = false;
        /// <summary>
        /// Holds the sanitized column name used in the sort expression, compared against
        /// DataGridViewColumn.DataPropertyName; null means no sort yet.
        /// </summary>
        private string sortColumn = null;
        #endregion

        #region Properties
        /// <summary>
        /// Cell styling of a table or pivot table element, or null for any other element kind;
        /// callers fall back to the dashboard style when it is null.
        /// </summary>
        private StiTableCells Cells
        {
            get
            {
                var tableElement = element as StiTableElement;
                if (tableElement != null)
                    return tableElement.Cells;

                var pivotTableElement = element as StiPivotTableElement;
                return pivotTableElement?.Cells;
            }
        }

        /// <summary>
        /// Always derived from the element's dashboard style with alpha forced to 255; the setter
        /// discards assignments, so the painted background cannot drift from the style.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return Color.FromArgb(255, StiDashboardStyleHelper.GetBackColor(element));
            }
            set
            {
            }
        }
        #endregion

        #region Methods.Graphics

        /// <summary>
        /// Resolves the font from the element's style, passing defaultFont through to the helper;
        /// the form uses it for data cells and column headers of table-like elements.
        /// </summary>
        internal static Font GetFont(IStiElement element, Font defaultFont = null)
        {
            return StiDashboardStyleHelper.GetElementFontFromStyle(element, defaultFont);
        }

        /// <summary>
        /// Treats Transparent as "not set on the element": for example, a header back color of
        /// Transparent yields the style's HeaderBackColor, while any other color is kept.
        /// </summary>
        private Color GetColor(Color element, Color style)
        {
            return element != Color.Transparent ? element : style;
        }


        #endregion

        /// <summary>
        /// DesignMode returns early so the designer never loads data; outside it, element must be
        /// assigned before InitializeStateOfControls, which reads it through Cells and the style
        /// helpers.
        /// </summary>
        public StiViewDataForm(IStiElement element)
        {
            StiFormExt.InitializeNetCoreFont(this);

            DoubleBuffered = true;

            InitializeComponent();

            if (DesignMode)
                return;

            this.ShowIcon = false;
            this.Icon = StiAppIcons.GetIcon();
            Localize();

            this.dataGrid.InitGridColors();

            StiFormSettings.Load(this, false, false);

            this.element = element;

            InitializeStateOfControls();

            // Loading runs off the UI thread; the progress wheel shown by
            // InitializeStateOfControls spins until RunWorkerCompleted hides it.
            this.workerView.RunWorkerAsync();
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "ViewDataForm");
            labelDataNotFound.Text = Loc.Get("Errors", "DataNotFound");
        }

        /// <summary>
        /// The grid starts hidden and the progress wheel visible; RunWorkerCompleted swaps them.
        /// Element-level colors take precedence over the dashboard style through GetColor.
        /// </summary>
        private void InitializeStateOfControls()
        {
            Color backColorWidget = (element as IStiBackColor)?.BackColor ?? Color.Transparent;

            Color backColorCellHeader = Cells?.Columns.BackColor ?? Color.Transparent;

            Color foreColorCellHeader = Cells?.Columns.ForeColor ?? Color.Transparent;

            dataGrid.ReadOnly = true;

            dataGrid.Visible = false;

            dataGrid.AllowUserToResizeRows = false;

            labelDataNotFound.Visible = false;

            progressView.IsRunning = true;

            progressView.Visible = true;

            var style = StiDashboardStyleHelper.GetStyleForDataViewTable(element);
                        
            labelDataNotFound.ForeColor = style.CellForeColor;
                       

            // CellPainting fully replaces default drawing, CellFormatting supplies the colors it
            // uses, and CellMouseMove drives the header hover redraw.
            dataGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.DataGrid_CellFormatting);
            dataGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.DataGrid_CellPainting);
            dataGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.DataGrid_ColumnHeaderMouseClick);
            dataGrid.CellMouseMove += DataGrid_CellMouseMove;

            dataGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;

            dataGrid.EnableHeadersVisualStyles = false;

            dataGrid.BackgroundColor = Color.FromArgb(255, GetColor(backColorWidget,
                StiDashboardStyleHelper.GetBackColor(element)));

            // The row height is the larger of the data font height plus a small pad and a scaled
            // 22-pixel floor, so a small font never shrinks rows below the floor.
            dataGrid.RowTemplate.MinimumHeight = Math.Max(Cells != null ? (int)GetFont(element, Cells.Data.Font).GetHeight() + StiScaleUI.I4 : 0, StiScale.XXI(22));

            dataGrid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dataGrid.ColumnHeadersDefaultCellStyle.BackColor = GetColor(backColorCellHeader, style.HeaderBackColor);
            dataGrid.ColumnHeadersDefaultCellStyle.ForeColor = GetColor(foreColorCellHeader, style.HeaderForeColor);
            dataGrid.ColumnHeadersHeight = StiScaleUI.I(26);

            if (Cells != null)
            {
                dataGrid.Font = GetFont(element, Cells.Data.Font);

                dataGrid.ColumnHeadersDefaultCellStyle.Font = GetFont(element, Cells.Columns.Font);
            }
        }

        /// <summary>
        /// Drops columns that should not appear in the grid and returns the same table instance.
        /// For gauges, meter positions are used as column positions. Example: min at 2 and max at 5
        /// removes column 2, then max shifts to 4 and column 4 is removed.
        /// </summary>
        private DataTable RemoveSystemMeters(DataTable table)
        {
            if (element is IStiGaugeElement)
            {
                var minMeter = dataTable.Meters.FirstOrDefault(m => m is StiMinGaugeMeter);
                var maxMeter = dataTable.Meters.FirstOrDefault(m => m is StiMaxGaugeMeter);

                int minIndex = minMeter != null ? dataTable.Meters.IndexOf(minMeter) : -1;
                int maxIndex = maxMeter != null ? dataTable.Meters.IndexOf(maxMeter) : -1;

                if (minIndex != -1) table.Columns.RemoveAt(minIndex);
                if (maxIndex != -1)
                {
                    // Removing the min column first shifts every later column left by one, so a
                    // max index above it must be decremented.
                    if (minIndex != -1 && maxIndex > minIndex)
                        maxIndex--;
                    table.Columns.RemoveAt(maxIndex);
                }
            }

            // Columns whose type is generic are collected and then removed from highest index to
            // lowest. Example: [1, 3] removes 3 then 1, so removing one column never shifts the
            // index of another still to be removed.
            var indexesToRemove = new System.Collections.Generic.List<int>();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (table.Columns[i].DataType.IsGenericType)
                    indexesToRemove.Add(i);
            }
            indexesToRemove.Reverse();
            indexesToRemove.ForEach(i =>
            {
                table.Columns.RemoveAt(i);
            });

            return table;
        }

        /// <summary>
        /// Centers the progress wheel and the "not found" label in the client area; it runs on Load
        /// and on every resize because neither control is docked.
        /// </summary>
        private void CalculateInformationLocation()
        {
            progressView.Left = (ClientSize.Width - progressView.Width) / 2;
            progressView.Top = (ClientSize.Height - progressView.Height) / 2;
            labelDataNotFound.Left = (ClientSize.Width - labelDataNotFound.Width) / 2;
            labelDataNotFound.Top = (ClientSize.Height - labelDataNotFound.Height) / 2;
        }

        /// <summary>
        /// KeyPreview is on, so Escape closes the form even when the grid has focus; Handled stops
        /// the grid from also processing the key.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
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
            StiFormSettings.Save(this);
        }

        private void This_SizeChanged(object sender, EventArgs e)
        {
            CalculateInformationLocation();
            dataGrid.Invalidate();
        }

        private void This_Load(object sender, EventArgs e)
        {
            CalculateInformationLocation();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
        }

        /// <summary>
        /// Row index -1 is the header row; invalidating the whole grid repaints headers so the hot
        /// back color and the hover sort arrow follow the pointer.
        /// </summary>
        private void DataGrid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                dataGrid.Invalidate();
            }
        }

        /// <summary>
        /// Odd and even rows get alternating colors from the painter helper. Selection colors come
        /// from the element's data cell colors when set, otherwise from the style's selected-cell
        /// colors.
        /// </summary>
        private void DataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var style = StiDashboardStyleHelper.GetStyleForDataViewTable(element);

            bool isOddRow = (e.RowIndex & 0x01) == 1;

            e.CellStyle.BackColor = StiTableElementGdiPainter.GetBackgroundColor(element, Cells, style, isOddRow);
            e.CellStyle.ForeColor = StiTableElementGdiPainter.GetForegroundColor(Cells, style, isOddRow);

            e.CellStyle.SelectionBackColor = Cells != null && Cells.Data.BackColor != Color.Transparent
                ? StiTableElementGdiPainter.GetSelectedBackColor(Cells.Data.BackColor)
                : style.SelectedCellBackColor;
            e.CellStyle.SelectionForeColor = Cells != null && Cells.Data.ForeColor != Color.Transparent
                ? Cells.Data.ForeColor
                : style.SelectedCellForeColor;

            if (Cells != null)
                e.CellStyle.Font = GetFont(element, Cells.Data.Font);
        }

        /// <summary>
        /// Handled = true suppresses all default cell drawing. This handler paints background,
        /// content, a left divider and the header sort arrow itself, using the colors
        /// CellFormatting put into CellStyle.
        /// </summary>
        private void DataGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            e.Handled = true;

            var style = StiDashboardStyleHelper.GetStyleForDataViewTable(element);

            var mouse = dataGrid.PointToClient(Cursor.Position);

            bool mouseOver = e.CellBounds.Contains(mouse);

            Color foreColor = e.CellStyle.ForeColor;
            Color backColor = e.CellStyle.BackColor;
            TextFormatFlags flags = TextFormatFlags.VerticalCenter;
            Font font = e.CellStyle.Font;

            // Data cells take left or right alignment from the column template set after binding.
            // Header cells (row -1) are always centered.
            if (e.RowIndex != -1)
            {
                if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
                {
                    flags |= TextFormatFlags.Left;
                }

                if (e.CellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                {
                    flags |= TextFormatFlags.Right;
                }

                if ((e.State & DataGridViewElementStates.Selected) > 0)
                {
                    foreColor = e.CellStyle.SelectionForeColor;
                    backColor = e.CellStyle.SelectionBackColor;
                }
            }
            else
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }

            // Hovered header cells use the style's hot color regardless of selection.
            if (mouseOver && e.RowIndex == -1)
            {
                backColor = style.HotHeaderBackColor;
            }

            StiDrawing.FillRectangle(e.Graphics, backColor, e.CellBounds);

            // Image values go to the dashboard image painter with no column settings; everything
            // else is drawn as formatted text.
            if (StiImageHelper.IsImage(e.Value))
            {
                StiImageCellPainter.Draw(
                    e.Graphics,
                    RectangleD.CreateFromRectangle(e.CellBounds),
                    e.Value,
                    (StiTableColumn)null);
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, e.FormattedValue.ToString(), font, e.CellBounds,
                    foreColor, flags);
            }

            // Vertical separators are drawn on each column's left edge, so the first column has
            // none and the grid edge stays clean.
            if (e.ColumnIndex != 0)
            {
                StiDrawing.DrawLine(
                    e.Graphics,
                    style.LineColor,
                    e.CellBounds.Left,
                    e.CellBounds.Top,
                    e.CellBounds.Left,
                    e.CellBounds.Bottom);
            }

            if (e.RowIndex == -1)
            {
                DrawSortArrow(e);
            }
        }

        /// <summary>
        /// Draws only on the header whose DataPropertyName matches sortColumn, left-aligned with a
        /// 4-pixel scaled inset and vertically centered in the cell.
        /// </summary>
        public void DrawSortArrow(DataGridViewCellPaintingEventArgs e)
        {
            if (dataGrid.Columns.Count <= e.ColumnIndex) return;

            if (this.sortColumn != dataGrid.Columns[e.ColumnIndex].DataPropertyName) return;

            StiDataSortDirection direction = this.sortAscending ? StiDataSortDirection.Ascending : StiDataSortDirection.Descending;

            Image sortImage = GetSortImage(e, direction);

            int width = sortImage.Width;
            int height = sortImage.Height;

            var sortImageRect = new Rectangle(e.CellBounds.X + StiScaleUI.I4, e.CellBounds.Y + (e.CellBounds.Height - height) / 2, width, height);

            e.Graphics.DrawImage(sortImage, sortImageRect);

            sortImageRect.X += sortImageRect.Width - StiScaleUI.I4;
            sortImageRect.Width = 100000;
        }

        /// <summary>
        /// Picks the ascending or descending arrow, and its hover variant when the cursor is inside
        /// this header cell.
        /// </summary>
        private Image GetSortImage(DataGridViewCellPaintingEventArgs e, StiDataSortDirection direction)
        {
            var mouse = dataGrid.PointToClient(Cursor.Position);
            bool mouseOver = e.CellBounds.Contains(mouse);

            if (direction == StiDataSortDirection.Ascending)
            {
                return mouseOver
                    ? StiReportImages.Actions.SortArrowAscMouseOverWhite(dpiSize: true)
                    : StiReportImages.Actions.SortArrowAscWhite(dpiSize: true);
            }

            return mouseOver
                ? StiReportImages.Actions.SortArrowDescMouseOverWhite(dpiSize: true)
                : StiReportImages.Actions.SortArrowDescWhite(dpiSize: true);
        }

        /// <summary>
        /// Toggling example: first click on A sorts ascending; a second click on A flips to
        /// descending; clicking B then starts B ascending. The sort is applied through the
        /// DataView, so the grid reorders without rebinding.
        /// </summary>
        private void DataGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == -1) return;

            string property = dataGrid.Columns[e.ColumnIndex].DataPropertyName;

            this.sortAscending = property != this.sortColumn || !this.sortAscending;

            this.netTable.DefaultView.Sort = this.sortAscending ? property : property + " DESC";
            
            this.sortColumn = property;
        }

        /// <summary>
        /// Cancelling keeps the grid from raising its default error dialog for values it cannot
        /// format.
        /// </summary>
        private void DataGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Runs on a worker thread. Manually entered data, when the element provides it, takes
        /// priority over the element data cache. A failure leaves dataTable null, which the
        /// completion handler shows as "data not found".
        /// </summary>
        private void WorkerView_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var dt = (element as IStiManuallyEnteredData)?.GetManuallyEnteredDataTable();
                if (dt != null)
                    this.dataTable = dt;
                else
                    this.dataTable =
                        StiElementDataCache.GetOrCreate(element, StiDataRequestOption.All);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs after loading finishes. Unbinding first clears any previous binding before the new
        /// table is attached.
        /// </summary>
        private void WorkerView_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.isFormClosing)
                return;

            try
            {
                dataGrid.DataSource = null;
                dataGrid.DataMember = null;

                progressView.IsRunning = false;
                progressView.Visible = false;

                if (dataTable != null)
                {
                    this.netTable = RemoveSystemMeters(dataTable.ToNetTable(false, true, true));

                    // The original names are captured before renaming, so headers still show them
                    // after sanitizing.
                    var columnNames = netTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();

                    foreach (DataColumn column in netTable.Columns)
                    {
                        // The untrimmed name is kept in Caption. Commas and apostrophes are
                        // stripped because the name becomes a DataView.Sort expression, where a
                        // comma separates sort columns.
                        column.Caption = column.ColumnName;
                        column.ColumnName = column.ColumnName.Trim();

                        if (column.ColumnName.Contains(",") || column.ColumnName.Contains("'"))
                        {
                            column.ColumnName = column.ColumnName.Replace(",", "").Replace("'", "");
                        }
                    }

                    dataGrid.DataSource = netTable;

                    int index = 0;
                    foreach (DataGridViewColumn col in dataGrid.Columns)
                    {
                        col.HeaderText = columnNames[index];
                        col.CellTemplate.Style.Alignment =
                            netTable.Columns[index].DataType.IsNumericType()
                                ? DataGridViewContentAlignment.MiddleRight
                                : DataGridViewContentAlignment.MiddleLeft;
                        index++;
                    }
                    
                    StiTableSizer.MakeAutoSize(dataGrid, false, false, netTable);
                }

                // The "not found" label also appears when the table loaded but has no meters, even
                // though the grid may then be visible.
                dataGrid.Visible = dataGrid.DataSource != null;

                labelDataNotFound.Visible = dataGrid.DataSource == null ||
                                            (dataTable?.Meters != null && dataTable.Meters.Count == 0);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components before the base form's disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGrid = new StiDataGridView();
            this.labelDataNotFound = new System.Windows.Forms.Label();
            this.progressView = new CircularProgress();
            this.workerView = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGrid.ColumnHeadersHeight = 58;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 7.875F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(24, 24);
            this.dataGrid.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.RowHeadersVisible = false;
            this.dataGrid.RowHeadersWidth = 102;
            this.dataGrid.Size = new System.Drawing.Size(1253, 1070);
            this.dataGrid.TabIndex = 0;
            this.dataGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataGrid_DataError);
            // 
            // labelDataNotFound
            // 
            this.labelDataNotFound.AutoSize = true;
            this.labelDataNotFound.Location = new System.Drawing.Point(579, 524);
            this.labelDataNotFound.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDataNotFound.Name = "labelDataNotFound";
            this.labelDataNotFound.Size = new System.Drawing.Size(200, 32);
            this.labelDataNotFound.TabIndex = 25;
            this.labelDataNotFound.Text = "DataNotFound";
            this.labelDataNotFound.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelDataNotFound.Visible = false;
            // 
            // progressView
            // 
            this.progressView.BackColor = System.Drawing.Color.White;
            this.progressView.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.progressView.Location = new System.Drawing.Point(586, 460);
            this.progressView.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.progressView.Name = "progressView";
            this.progressView.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Wheel;
            this.progressView.ProgressColor = System.Drawing.Color.SteelBlue;
            this.progressView.Size = new System.Drawing.Size(139, 129);
            this.progressView.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressView.TabIndex = 7;
            this.progressView.TabStop = false;
            this.progressView.Visible = false;
            // 
            // workerView
            // 
            this.workerView.WorkerSupportsCancellation = true;
            this.workerView.DoWork += new System.ComponentModel.DoWorkEventHandler(this.WorkerView_DoWork);
            this.workerView.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.WorkerView_RunWorkerCompleted);
            // 
            // StiViewDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1301, 1118);
            this.Controls.Add(this.labelDataNotFound);
            this.Controls.Add(this.progressView);
            this.Controls.Add(this.dataGrid);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.Name = "StiViewDataForm";
            this.Padding = new System.Windows.Forms.Padding(24);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiViewDataForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.SizeChanged += new System.EventHandler(this.This_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.Load += new System.EventHandler(this.This_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private StiDataGridView dataGrid;
        private CircularProgress progressView;
        private BackgroundWorker workerView;
        private Label labelDataNotFound;

        #endregion
    }
}
