using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dictionary
{
    public partial class StiEditAppDataControl
    {   
        #region Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private Stimulsoft.Controls.StiPanel panel1;
        private Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress progressView;
        private System.Windows.Forms.Label labelDataNotFound;
        private Stimulsoft.Controls.StiPanelBox panelSample;
        private Stimulsoft.Controls.StiToolBar toolbarMain;
        private Stimulsoft.Controls.StiAppsDataGrid gridData;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonRemoveRows;
        private Stimulsoft.Controls.StiToolButton stiToolButton6;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonNewRow;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonRefresh;
        private Stimulsoft.Controls.StiPanel statusBar;
        private Stimulsoft.Controls.StiLabel labelFetchingData;
        private Stimulsoft.Controls.StiLabel labelRecords;
        private Stimulsoft.Controls.StiLabel labelHintAddNewRow;
        private Stimulsoft.Controls.StiLabel labelHintEscapeToRemoveRow;
        private Stimulsoft.Controls.StiToolButton separator1;
        private Stimulsoft.Controls.StiToolButton separatorSortedBy;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonSortedBy;
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new Stimulsoft.Controls.StiPanel();
            this.panelSample = new Stimulsoft.Controls.StiPanelBox();
            this.gridData = new Stimulsoft.Controls.StiAppsDataGrid();
            this.progressView = new Stimulsoft.Controls.Win.DotNetBar.Controls.CircularProgress();
            this.labelDataNotFound = new System.Windows.Forms.Label();
            this.toolbarMain = new Stimulsoft.Controls.StiToolBar();
            this.buttonRefresh = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.separator1 = new Stimulsoft.Controls.StiToolButton();
            this.buttonSortedBy = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.separatorSortedBy = new Stimulsoft.Controls.StiToolButton();
            this.buttonRemoveRows = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.stiToolButton6 = new Stimulsoft.Controls.StiToolButton();
            this.buttonNewRow = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.statusBar = new Stimulsoft.Controls.StiPanel();
            this.labelHintEscapeToRemoveRow = new Stimulsoft.Controls.StiLabel();
            this.labelHintAddNewRow = new Stimulsoft.Controls.StiLabel();
            this.labelFetchingData = new Stimulsoft.Controls.StiLabel();
            this.labelRecords = new Stimulsoft.Controls.StiLabel();
            this.panel1.SuspendLayout();
            this.panelSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
            this.toolbarMain.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelSample);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 41);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(12);
            this.panel1.Size = new System.Drawing.Size(684, 372);
            this.panel1.TabIndex = 6;
            // 
            // panelSample
            // 
            this.panelSample.AllowDrop = true;
            this.panelSample.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSample.Controls.Add(this.gridData);
            this.panelSample.Controls.Add(this.progressView);
            this.panelSample.Controls.Add(this.labelDataNotFound);
            this.panelSample.Location = new System.Drawing.Point(12, 6);
            this.panelSample.Margin = new System.Windows.Forms.Padding(2);
            this.panelSample.Name = "panelSample";
            this.panelSample.Padding = new System.Windows.Forms.Padding(2);
            this.panelSample.Size = new System.Drawing.Size(660, 355);
            this.panelSample.TabIndex = 26;
            // 
            // gridData
            // 
            this.gridData.AllowUserToAddRows = false;
            this.gridData.AllowUserToDeleteRows = false;
            this.gridData.AllowUserToOrderColumns = true;
            this.gridData.AllowUserToResizeColumns = false;
            this.gridData.AllowUserToResizeRows = false;
            dataGridViewCellStyle.BackColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.gridData.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
            this.gridData.BackgroundColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.gridData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridData.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.gridData.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            this.gridData.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridData.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridData.ColumnHeadersDefaultCellStyle.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.gridData.ColumnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.gridData.ColumnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridData.ColumnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridData.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.gridData.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(43, 43, 43);
            this.gridData.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(254)));
            this.gridData.DefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.gridData.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(61, 107, 186);
            this.gridData.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.gridData.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridData.Location = new System.Drawing.Point(2, 2);
            this.gridData.Name = "gridData";
            this.gridData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridData.Size = new System.Drawing.Size(656, 351);
            this.gridData.TabIndex = 26;
            // 
            // progressView
            // 
            this.progressView.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.progressView.Location = new System.Drawing.Point(302, 152);
            this.progressView.Name = "progressView";
            this.progressView.ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut;
            this.progressView.Size = new System.Drawing.Size(52, 54);
            this.progressView.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressView.TabIndex = 7;
            this.progressView.TabStop = false;
            this.progressView.Visible = false;
            // 
            // labelDataNotFound
            // 
            this.labelDataNotFound.AutoSize = true;
            this.labelDataNotFound.Location = new System.Drawing.Point(289, 209);
            this.labelDataNotFound.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDataNotFound.Name = "labelDataNotFound";
            this.labelDataNotFound.Size = new System.Drawing.Size(77, 13);
            this.labelDataNotFound.TabIndex = 25;
            this.labelDataNotFound.Text = "DataNotFound";
            this.labelDataNotFound.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelDataNotFound.Visible = false;
            // 
            // toolbarMain
            // 
            this.toolbarMain.AccessibleDescription = "toolbarMain (toolbarMain)";
            this.toolbarMain.AccessibleName = "toolbarMain";
            this.toolbarMain.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.toolbarMain.Controls.Add(this.buttonRefresh);
            this.toolbarMain.Controls.Add(this.separator1);
            this.toolbarMain.Controls.Add(this.buttonSortedBy);
            this.toolbarMain.Controls.Add(this.separatorSortedBy);
            this.toolbarMain.Controls.Add(this.buttonRemoveRows);
            this.toolbarMain.Controls.Add(this.stiToolButton6);
            this.toolbarMain.Controls.Add(this.buttonNewRow);
            this.toolbarMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbarMain.Font = new System.Drawing.Font("Arial", 9F);
            this.toolbarMain.LeftMargin = 12;
            this.toolbarMain.Location = new System.Drawing.Point(0, 0);
            this.toolbarMain.MinimumSize = new System.Drawing.Size(0, 30);
            this.toolbarMain.Name = "toolbarMain";
            this.toolbarMain.Size = new System.Drawing.Size(684, 41);
            this.toolbarMain.TabIndex = 31;
            this.toolbarMain.Text = "toolbarMain";
            this.toolbarMain.TopMargin = 12;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonRefresh.AutoWidth = true;
            this.buttonRefresh.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRefresh.FixedHeight = true;
            this.buttonRefresh.Location = new System.Drawing.Point(163, 12);
            this.buttonRefresh.LockClosePopup = false;
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(33, 26);
            this.buttonRefresh.TabIndex = 27;
            this.buttonRefresh.Visible = false;
            // 
            // separator1
            // 
            this.separator1.Dock = System.Windows.Forms.DockStyle.Left;
            this.separator1.Location = new System.Drawing.Point(151, 12);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(12, 26);
            this.separator1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separator1.TabIndex = 31;
            this.separator1.Visible = false;
            // 
            // buttonSortedBy
            // 
            this.buttonSortedBy.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSortedBy.AutoWidth = true;
            this.buttonSortedBy.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonSortedBy.FixedHeight = true;
            this.buttonSortedBy.Location = new System.Drawing.Point(98, 12);
            this.buttonSortedBy.LockClosePopup = false;
            this.buttonSortedBy.Name = "buttonSortedBy";
            this.buttonSortedBy.Size = new System.Drawing.Size(53, 26);
            this.buttonSortedBy.TabIndex = 33;
            this.buttonSortedBy.Text = "Sort";
            this.buttonSortedBy.Click += new System.EventHandler(this.ButtonSortedBy_Click);
            // 
            // separatorSortedBy
            // 
            this.separatorSortedBy.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorSortedBy.Location = new System.Drawing.Point(86, 12);
            this.separatorSortedBy.Name = "separatorSortedBy";
            this.separatorSortedBy.Size = new System.Drawing.Size(12, 26);
            this.separatorSortedBy.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorSortedBy.TabIndex = 32;
            // 
            // buttonRemoveRows
            // 
            this.buttonRemoveRows.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonRemoveRows.AutoWidth = true;
            this.buttonRemoveRows.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonRemoveRows.Enabled = false;
            this.buttonRemoveRows.FixedHeight = true;
            this.buttonRemoveRows.Location = new System.Drawing.Point(53, 12);
            this.buttonRemoveRows.LockClosePopup = false;
            this.buttonRemoveRows.Name = "buttonRemoveRows";
            this.buttonRemoveRows.Size = new System.Drawing.Size(33, 26);
            this.buttonRemoveRows.TabIndex = 16;
            this.buttonRemoveRows.Click += new System.EventHandler(this.ButtonRemoveRows_Click);
            // 
            // stiToolButton6
            // 
            this.stiToolButton6.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton6.Location = new System.Drawing.Point(45, 12);
            this.stiToolButton6.Name = "stiToolButton6";
            this.stiToolButton6.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton6.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Empty;
            this.stiToolButton6.TabIndex = 18;
            // 
            // buttonNewRow
            // 
            this.buttonNewRow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonNewRow.AutoWidth = true;
            this.buttonNewRow.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonNewRow.FixedHeight = true;
            this.buttonNewRow.Location = new System.Drawing.Point(12, 12);
            this.buttonNewRow.LockClosePopup = false;
            this.buttonNewRow.Name = "buttonNewRow";
            this.buttonNewRow.Size = new System.Drawing.Size(33, 26);
            this.buttonNewRow.TabIndex = 17;
            this.buttonNewRow.Click += new System.EventHandler(this.ButtonNewRow_Click);
            // 
            // statusBar
            // 
            this.statusBar.Controls.Add(this.labelHintEscapeToRemoveRow);
            this.statusBar.Controls.Add(this.labelHintAddNewRow);
            this.statusBar.Controls.Add(this.labelFetchingData);
            this.statusBar.Controls.Add(this.labelRecords);
            this.statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusBar.Location = new System.Drawing.Point(0, 413);
            this.statusBar.Name = "statusBar";
            this.statusBar.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.statusBar.Size = new System.Drawing.Size(684, 28);
            this.statusBar.TabIndex = 32;
            // 
            // labelHintEscapeToRemoveRow
            // 
            this.labelHintEscapeToRemoveRow.AutoSize = true;
            this.labelHintEscapeToRemoveRow.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelHintEscapeToRemoveRow.Location = new System.Drawing.Point(350, 0);
            this.labelHintEscapeToRemoveRow.Name = "labelHintEscapeToRemoveRow";
            this.labelHintEscapeToRemoveRow.Padding = new System.Windows.Forms.Padding(0, 4, 12, 0);
            this.labelHintEscapeToRemoveRow.Size = new System.Drawing.Size(214, 17);
            this.labelHintEscapeToRemoveRow.TabIndex = 33;
            this.labelHintEscapeToRemoveRow.Text = "Press Escape to remove the added entry.";
            this.labelHintEscapeToRemoveRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelHintEscapeToRemoveRow.Visible = false;
            // 
            // labelHintAddNewRow
            // 
            this.labelHintAddNewRow.AutoSize = true;
            this.labelHintAddNewRow.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelHintAddNewRow.Location = new System.Drawing.Point(159, 0);
            this.labelHintAddNewRow.Name = "labelHintAddNewRow";
            this.labelHintAddNewRow.Padding = new System.Windows.Forms.Padding(0, 4, 12, 0);
            this.labelHintAddNewRow.Size = new System.Drawing.Size(191, 17);
            this.labelHintAddNewRow.TabIndex = 32;
            this.labelHintAddNewRow.Text = "To add a new row, press Shift+Enter";
            this.labelHintAddNewRow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelHintAddNewRow.Visible = false;
            // 
            // labelFetchingData
            // 
            this.labelFetchingData.AutoSize = true;
            this.labelFetchingData.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelFetchingData.Location = new System.Drawing.Point(75, 0);
            this.labelFetchingData.Name = "labelFetchingData";
            this.labelFetchingData.Padding = new System.Windows.Forms.Padding(0, 4, 12, 0);
            this.labelFetchingData.Size = new System.Drawing.Size(84, 17);
            this.labelFetchingData.TabIndex = 30;
            this.labelFetchingData.Text = "Fetching data";
            this.labelFetchingData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFetchingData.Visible = false;
            // 
            // labelRecords
            // 
            this.labelRecords.AutoSize = true;
            this.labelRecords.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelRecords.Location = new System.Drawing.Point(12, 0);
            this.labelRecords.Name = "labelRecords";
            this.labelRecords.Padding = new System.Windows.Forms.Padding(0, 4, 12, 0);
            this.labelRecords.Size = new System.Drawing.Size(63, 17);
            this.labelRecords.TabIndex = 31;
            this.labelRecords.Text = "0 records";
            this.labelRecords.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StiEditAppDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolbarMain);
            this.Name = "StiEditAppDataControl";
            this.Size = new System.Drawing.Size(684, 441);
            this.Load += new System.EventHandler(this.This_Load);
            this.SizeChanged += new System.EventHandler(this.This_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.panelSample.ResumeLayout(false);
            this.panelSample.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
            this.toolbarMain.ResumeLayout(false);
            this.toolbarMain.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
