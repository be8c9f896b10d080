/*
 * Places the page navigation control in a footer under a table view and hands it the paging
 * properties, event, style and colors. The navigation is kept under the table's visible columns: a
 * right-hand spacer column in rootPanel takes whatever footer width those columns do not cover,
 * and it is recomputed on each resize and through MatchWidthWithTable.
 */
namespace Stimulsoft.Dashboard.Viewer.Controls.Table.PageNavigation
{
    using Stimulsoft.Report.Dashboard.Styles;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    internal class StiTablePageNavigationFooter : UserControl
    {
        /// <summary>
        /// The table whose visible column widths decide how wide the navigation area is.
        /// </summary>
        private readonly StiTableViewControl tableViewAboveThisFooter;

        private IContainer components;
        private StiDoubleBufferedTableLayoutPanel rootPanel;
        private StiTablePageNavigationControl pageNavigationControl;

        #region Properties
        internal event Action CurrentPageIndexChanged
        {
            add => this.pageNavigationControl.CurrentPageIndexChanged += value;
            remove => this.pageNavigationControl.CurrentPageIndexChanged -= value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiTableElementStyle TableStyle
        {
            set => this.pageNavigationControl.TableStyle = value;
        }

        public override Color ForeColor
        {
            get => base.ForeColor;
            set
            {
                base.ForeColor = value;
                // Forwarded so the inner control recolors its buttons; Transparent there means
                // "use the style's footer fore color".
                this.pageNavigationControl.ForeColor = value;
            }
        }

        public override Color BackColor
        {
            get => base.BackColor;
            set
            {
                base.BackColor = value;
                // Forwarded too, but a later TableStyle assignment sets the inner control's
                // BackColor to the style's footer color.
                this.pageNavigationControl.BackColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int NumberOfPages
        {
            get => this.pageNavigationControl.NumberOfPages;
            set => this.pageNavigationControl.NumberOfPages = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CurrentPageIndex
        {
            get => this.pageNavigationControl.CurrentPageIndex;
            set => this.pageNavigationControl.CurrentPageIndex = value;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Footer width 800 with visible columns of 200 and 250 gives a 350-pixel spacer, so the
        /// navigation spans the 450 pixels under the columns. Columns wider than the footer clamp
        /// the spacer to 0. Hidden columns are left out of the sum.
        /// </summary>
        internal void MatchWidthWithTable()
        {
            var totalWidth = this.Width;
            var totalColumnsWidth = this.tableViewAboveThisFooter.Columns
                .Cast<DataGridViewColumn>()
                .Where(c => c.Visible).Sum(c => c.Width);

            var footerWidthWithoutTheTable = Math.Max(0, totalWidth - totalColumnsWidth);

            this.rootPanel.ColumnStyles[1].Width = footerWidthWithoutTheTable;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The table field is assigned only after InitializeComponent, so any resize before
            // that skips the width match.
            if (this.tableViewAboveThisFooter != null)
                this.MatchWidthWithTable();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rootPanel = new StiDoubleBufferedTableLayoutPanel();
            this.pageNavigationControl = new StiTablePageNavigationControl();
            this.rootPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootPanel
            // 
            this.rootPanel.ColumnCount = 2;
            this.rootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.rootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0f));
            this.rootPanel.Controls.Add(this.pageNavigationControl, 0, 0);
            this.rootPanel.Dock = DockStyle.Fill;
            this.rootPanel.Location = new Point(0, 0);
            this.rootPanel.Margin = new Padding(0);
            this.rootPanel.Name = "rootPanel";
            this.rootPanel.RowCount = 1;
            this.rootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.rootPanel.TabIndex = 0;
            // 
            // pageNavigationControl
            // 
            this.pageNavigationControl.Dock = DockStyle.Fill;
            this.pageNavigationControl.Location = new Point(0, 0);
            this.pageNavigationControl.Margin = new Padding(0);
            this.pageNavigationControl.Name = "pageNavigationControl";
            this.pageNavigationControl.TabIndex = 0;
            // 
            // StiTablePageNavigationFooter
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rootPanel);
            this.Name = "StiTablePageNavigationFooter";
            this.rootPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Fields
        internal StiTablePageNavigationFooter(StiTableViewControl tableViewControl)
        {
            // The child controls are built first and the table is attached afterward, so the
            // table-dependent resize logic stays inactive during setup.
            this.InitializeComponent();

            this.tableViewAboveThisFooter = tableViewControl;
        }
        #endregion
    }
}
