/*
 * Edits a chart in a modal form. The form clones the chart it is given, lets five tab pages and a
 * property grid change the clone, and shows a 380×380 preview of it. On OK it puts the clone into
 * the original's parent collection at the original's index. Each tab's control is created the
 * first time its tab is selected and refreshed on later visits. Each control, or the form for it,
 * calls UpdateSamplePosition to place the shared preview over its layout. On close, the Collect
 * method of each control that was created is called.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helper;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Design.PropertyGrid;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    public class StiCloudChartForm : Form
    {
        #region Fields
        /// <summary>
        /// The chart passed in. OK replaces it in its parent's Components with Chart, and the chart
        /// wizard runs on this object rather than on the clone.
        /// </summary>
        internal StiChart OriginalChart;
        /// <summary>
        /// The clone that the tab controls, the property grid handler and the preview work on.
        /// </summary>
        internal StiChart Chart;
        /// <summary>
        /// These tab controls stay null until their tab is first shown, so the OK and close
        /// handlers test them for null before use.
        /// </summary>
        StiCloudChartControl chartControl;
        StiCloudSeriesControl seriesControl;
        StiCloudLabelsControl labelsControl;
        StiCloudStylesControl stylesControl;
        StiCloudAreaControl areaControl;
        /// <summary>
        /// Owned by the form: UpdateSample disposes the previous bitmap before drawing a new one.
        /// </summary>
        private Bitmap sampleBitmap = null;

        private IContainer components = null;
        private StiGroupLine stiGroupLine1;
        private Button btOk;
        private Button btCancel;
        private StiTabulator tabControl;
        private StiTabulatorPage pageChart;
        private StiTabulatorPage pageSeries;
        private StiTabulatorPage pageArea;
        private StiTabulatorPage pageLabels;
        private StiTabulatorPage pageStyles;
        private Panel pageChartContent;
        private Panel pageSeriesContent;
        internal StiReportPropertyGrid PropertyGrid;
        private Panel pageAreaContent;
        private Panel pageLabelsContent;
        private Panel pageStylesContent;
        private PictureBox chartSampleImage;
        private Button buttonRunChartWizard;
        #endregion

        public StiCloudChartForm(StiChart chart)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            InitializeComponent();
            // In design mode the constructor stops after building the controls, leaving
            // OriginalChart and Chart null.
            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.OriginalChart = chart;
            // All edits go to this clone; only This_OkClick puts it in place of the original.
            this.Chart = (StiChart)OriginalChart.Clone();
            this.ShowIcon = false;

            Localize();

            this.PropertyGrid.CommandsVisibleIfAvailable = true;
            this.PropertyGrid.LargeButtons = false;
            this.PropertyGrid.SetStandardPropertyTabs();

            // The grid starts empty, and the preview is drawn once and centred over the whole
            // two-row, two-column span.
            this.PropertyGrid.SelectedObject = null;
            UpdateSample();
            UpdateSamplePosition(0, 0, 2, 2, true, true);

            // This selects the Series tab. The handler is also called directly so the Series
            // control is built even if setting the index raises no change event.
            this.tabControl.SelectedIndex = 1;
            this.TabControl_SelectedIndexChanged(null, null);
        }

        #region Methods
        public void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "ChartEditorForm");

            // The "&" is removed, so the captions show no mnemonic underline.
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonRunChartWizard.Text = StiLocalization.Get("Chart", "RunChartWizard").Replace("&", string.Empty);

            this.pageChart.Text = StiLocalization.Get("Components", "StiChart");
            this.pageSeries.Text = StiLocalization.Get("PropertyMain", "Series");
            this.pageLabels.Text = StiLocalization.Get("Chart", "Labels");
            this.pageArea.Text = StiLocalization.Get("Chart", "Area");
            this.pageStyles.Text = StiLocalization.Get("PropertyMain", "Styles");

            // The width is measured after localizing so the translated caption fits, plus 20
            // scaled pixels of padding.
            this.buttonRunChartWizard.Width = TextRenderer.MeasureText(this.buttonRunChartWizard.Text, this.buttonRunChartWizard.Font).Width + StiScale.I(20);
        }

        internal void UpdateSample()
        {
            // The bitmap is detached from the picture box before it is disposed, so the box never
            // paints a disposed image.
            this.chartSampleImage.Image = null;
            if (this.sampleBitmap != null)
            {
                this.sampleBitmap.Dispose();
                this.sampleBitmap = null;
            }
            var rect = new RectangleF(0f, 0f, StiScale.I(380), StiScale.I(380));

            this.sampleBitmap = new Bitmap(StiScale.I(380), StiScale.I(380));
            using (Graphics g = Graphics.FromImage(this.sampleBitmap))
            {
                g.Clear(Color.White);

                // The report zoom is forced to 1 while drawing so the preview fills the 380 square
                // at 1:1 whatever the designer's zoom. It is then restored.
                var zoom = this.Chart.Report.Info.Zoom;
                this.Chart.Report.Info.Zoom = 1;
                this.Chart.DrawChart(g, rect, true, false);
                this.Chart.Report.Info.Zoom = zoom;
            }
            this.chartSampleImage.Image = this.sampleBitmap;
        }

        /// <summary>
        /// Places the 380 preview at the centre of a cell range in a grid of two rows (30 and the
        /// rest of the tab height) and four columns (200, the middle, 1 and 95, scaled). Row plus
        /// rowSpan must not exceed 2, and col plus colSpan must not exceed 4, or the arrays are
        /// read past their end. For a 762×537 tab at scale 1: (0,0,2,2) gives width 636 and height
        /// 537, so Left = 4+128 = 132 and Top = 78. (1,1,1,3) gives X = 204, Y = 30, width 532 and
        /// height 507, so Left = 280 and Top = 93.
        /// </summary>
        internal void UpdateSamplePosition(int row, int col, int rowSpan, int colSpan, bool showRightSeparator, bool showSample)
        {            
            int[] rows = new int[] { StiScale.I(30), tabControl.Height - StiScale.I(30) };
            int[] cols = new int[] { StiScale.I(200), tabControl.Width - StiScale.I(326), StiScale.I1, StiScale.I(95) };
            int containerX = StiScale.I4, containerY = 0;            

            // X and Y are the sums of the sizes of the rows and columns before the start cell; X
            // starts at a 4-pixel offset.
            if (row > 0)
                for (int i = 0; i < row; i++)
                    containerY += rows[i];

            if (col > 0)
                for (int i = 0; i < col; i++)
                    containerX += cols[i];

            // The span's size adds the sizes of the spanned rows and columns. If the span is
            // smaller than 380, the preview is centred with a negative offset.
            int containerHeight = rows[row];
            for (int i = row + 1; i < row + rowSpan; i++)
                containerHeight += rows[i];

            int containerWidth = cols[col];
            for (int i = col + 1; i < col + colSpan; i++)
                containerWidth += cols[i];

            this.chartSampleImage.Left = containerX + (containerWidth - StiScale.I(380)) / 2;
            this.chartSampleImage.Top = containerY + (containerHeight - StiScale.I(380)) / 2;

            this.chartSampleImage.Visible = showSample;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The form grows with its font (where the font measures wider than the one it was laid out in, as under Mono,
        /// it is wider than 1280 px): on a narrower screen it takes the screen's width, from its left edge, and scrolls
        /// to its controls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the width is clamped; Top and Height are kept.
            var area = Screen.FromControl(this).WorkingArea;
            if (this.Width > area.Width)
            {
                this.AutoScroll = true;
                this.Bounds = new Rectangle(area.Left, this.Top, area.Width, this.Height);
            }
        }

        private void This_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpViewer("user-manual/index.html?reports_internals_charts_editor.htm");
        }

        /// <summary>
        /// Pending filters, conditions and labels are saved only from the tabs that were opened,
        /// before the clone replaces the original.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            if (this.seriesControl != null)
            {
                seriesControl.SaveFilters();
                seriesControl.SaveConditions();
            }

            if (this.labelsControl != null)
            {
                labelsControl.Save();
            }

            // The clone takes the original's slot, so its place in the parent's order is kept. The
            // original must be in its parent's Components, or IndexOf gives -1.
            int index = this.OriginalChart.Parent.Components.IndexOf(this.OriginalChart);
            this.OriginalChart.Parent.Components[index] = this.Chart;
            this.Chart.Select();

            // Setting DialogResult closes the modal form.
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            // btCancel also carries DialogResult.Cancel, so a modal form closes through that as
            // well.
            this.Close();
        }

        /// <summary>
        /// Runs however the form closes (OK, Cancel or the wizard), and only for the controls that
        /// were created.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.seriesControl?.Collect();
            this.labelsControl?.Collect();
            this.stylesControl?.Collect();
        }

        /// <summary>
        /// Every property change redraws the preview.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            this.UpdateSample();

            switch (e.ChangedItem.PropertyDescriptor.Name)
            {
                case "AllowApplyStyle":
                case "AllowApplyBrushNegative":
                case "AllowApplyColorNegative":
                case "AllowApplyBorderColor":
                case "AllowApplyBrush":
                case "AllowApplyLineColor":
                    {
                        // For these style flags, the grid's object is reassigned through null,
                        // which makes the grid rebuild its rows from the object's current state.
                        var obj = this.PropertyGrid.SelectedObject;
                        this.PropertyGrid.SelectedObject = null;
                        this.PropertyGrid.SelectedObject = obj;
                    }
                    break;
            }
        }

        private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl.SelectedTab == this.pageChart)
            {
                if (this.chartControl == null)
                {
                    this.chartControl = new StiCloudChartControl(this) { Dock = DockStyle.Fill };
                    this.pageChartContent.Controls.Add(this.chartControl);
                    // On later visits the control itself checks the preview position instead.
                    UpdateSamplePosition(0, 0, 2, 2, true, true);
                }
                else
                {
                    this.chartControl.CheckSamplePosition();
                }
                this.chartControl.CheckStateTabItem();
            }
            else if (tabControl.SelectedTab == this.pageSeries)
            {
                if (this.seriesControl == null)
                {
                    this.seriesControl = new StiCloudSeriesControl(this) { Dock = DockStyle.Fill };
                    this.pageSeriesContent.Controls.Add(this.seriesControl);
                }
                else
                {
                    this.seriesControl.CheckSamplePosition();
                }
                this.seriesControl.tvChartSeries.Focus();
            }
            else if (tabControl.SelectedTab == this.pageArea)
            {
                if (this.areaControl == null)
                {
                    this.areaControl = new StiCloudAreaControl(this) { Dock = DockStyle.Fill };
                    this.pageAreaContent.Controls.Add(this.areaControl);
                }
                else
                {
                    this.areaControl.BuildArea();
                    this.areaControl.CheckPropertyGridValue();
                }
                UpdateSamplePosition(0, 0, 2, 2, true, true);
            }
            else if (tabControl.SelectedTab == this.pageLabels)
            {
                if (this.labelsControl == null)
                {
                    // The position is set before the labels control is created; on later visits
                    // the control repositions the preview itself.
                    UpdateSamplePosition(0, 1, 2, 1, true, true);
                    this.labelsControl = new StiCloudLabelsControl(this) { Dock = DockStyle.Fill };
                    this.pageLabelsContent.Controls.Add(this.labelsControl);
                }
                else
                {
                    this.labelsControl.UpdateSamplePosition();
                    this.labelsControl.BuildLabels();
                }
                this.labelsControl.CheckPropertyGridValue();
            }
            else if (tabControl.SelectedTab == this.pageStyles)
            {
                // The styles page always places the preview in the lower row across the last three
                // columns, before the styles are built or rebuilt.
                UpdateSamplePosition(1, 1, 1, 3, false, true);
                if (this.stylesControl == null)
                {
                    this.stylesControl = new StiCloudStylesControl(this) { Dock = DockStyle.Fill };
                    this.pageStylesContent.Controls.Add(this.stylesControl);
                }
                else
                {
                    this.stylesControl.BuildStyles();
                }
                this.stylesControl.CheckPropertyGridValue();
            }
            else
            {
                // The fallback uses the same full-span placement as the constructor.
                UpdateSamplePosition(0, 0, 2, 2, true, true);
            }
        }

        private void ButtonRunChartWizard_Click(object sender, EventArgs e)
        {
            // The wizard edits OriginalChart directly, not the clone, and this form does not do
            // the clone swap.
            using (var form = new StiChartEditorForm(this.OriginalChart))
            {
                // The wizard is owned by the designer control when there is one, so it stays above
                // the designer.
                if (this.OriginalChart.Report.Designer != null && this.OriginalChart.Report.Designer.DesignerControl != null)
                {
                    this.OriginalChart.Report.Designer.DesignerControl.AddOwnedForm(form);
                }

                // The button's DialogResult is Cancel, so this form closes after the wizard either
                // way; it reports OK only when the wizard does.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        private void ChartSampleImage_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel grey frame; the -1 keeps the right and bottom edges inside the
            // box.
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, this.chartSampleImage.Width - 1, this.chartSampleImage.Height - 1);
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes here are at 6×13 font units and are scaled by AutoScaleMode.Font. chartSampleImage
        /// and PropertyGrid are added to the form itself, and added before tabControl, so the
        /// preview draws in front of whichever page is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.btOk = new Button();
            this.btCancel = new Button();
            this.tabControl = new StiTabulator();
            this.pageChart = new StiTabulatorPage();
            this.pageChartContent = new Panel();
            this.pageSeries = new StiTabulatorPage();
            this.pageSeriesContent = new Panel();
            this.pageArea = new StiTabulatorPage();
            this.pageAreaContent = new Panel();
            this.pageLabels = new StiTabulatorPage();
            this.pageLabelsContent = new Panel();
            this.pageStyles = new StiTabulatorPage();
            this.pageStylesContent = new Panel();
            this.stiGroupLine1 = new StiGroupLine();
            this.buttonRunChartWizard = new Button();
            this.chartSampleImage = new PictureBox();
            this.PropertyGrid = new StiReportPropertyGrid();
            this.tabControl.SuspendLayout();
            this.pageChart.SuspendLayout();
            this.pageSeries.SuspendLayout();
            this.pageArea.SuspendLayout();
            this.pageLabels.SuspendLayout();
            this.pageStyles.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            ((ISupportInitialize)(this.chartSampleImage)).BeginInit();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btOk.Location = new Point(966, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 24);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(1047, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 24);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Controls.Add(this.pageChart);
            this.tabControl.Controls.Add(this.pageSeries);
            this.tabControl.Controls.Add(this.pageArea);
            this.tabControl.Controls.Add(this.pageLabels);
            this.tabControl.Controls.Add(this.pageStyles);
            this.tabControl.Location = new Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new Padding(0, 22, 0, 0);
            this.tabControl.Size = new Size(762, 537);
            this.tabControl.TabIndex = 0;
            this.tabControl.TitleBackColor = Color.White;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.TabControl_SelectedIndexChanged);
            // 
            // pageChart
            // 
            this.pageChart.Controls.Add(this.pageChartContent);
            this.pageChart.Dock = DockStyle.Fill;
            this.pageChart.InvisibleVisible = true;
            this.pageChart.Location = new Point(0, 22);
            this.pageChart.Name = "pageChart";
            this.pageChart.Padding = new Padding(0, 0, 1, 0);
            this.pageChart.Size = new Size(762, 515);
            this.pageChart.TabIndex = 0;
            this.pageChart.Text = "Chart";
            this.pageChart.TitleContextMenu = null;
            this.pageChart.Visible = false;
            // 
            // pageChartContent
            // 
            this.pageChartContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pageChartContent.BackColor = Color.White;
            this.pageChartContent.Location = new Point(3, 3);
            this.pageChartContent.Name = "pageChartContent";
            this.pageChartContent.Size = new Size(756, 509);
            this.pageChartContent.TabIndex = 0;
            // 
            // pageSeries
            // 
            this.pageSeries.BackColor = Color.White;
            this.pageSeries.Controls.Add(this.pageSeriesContent);
            this.pageSeries.Dock = DockStyle.Fill;
            this.pageSeries.InvisibleVisible = true;
            this.pageSeries.Location = new Point(0, 22);
            this.pageSeries.Name = "pageSeries";
            this.pageSeries.Padding = new Padding(0, 0, 1, 2);
            this.pageSeries.Size = new Size(762, 515);
            this.pageSeries.TabIndex = 1;
            this.pageSeries.Text = "Series";
            this.pageSeries.TitleContextMenu = null;
            this.pageSeries.Visible = false;
            // 
            // pageSeriesContent
            // 
            this.pageSeriesContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pageSeriesContent.BackColor = Color.White;
            this.pageSeriesContent.Location = new Point(3, 3);
            this.pageSeriesContent.Name = "pageSeriesContent";
            this.pageSeriesContent.Size = new Size(756, 510);
            this.pageSeriesContent.TabIndex = 0;
            // 
            // pageArea
            // 
            this.pageArea.Controls.Add(this.pageAreaContent);
            this.pageArea.Dock = DockStyle.Fill;
            this.pageArea.InvisibleVisible = true;
            this.pageArea.Location = new Point(0, 22);
            this.pageArea.Name = "pageArea";
            this.pageArea.Padding = new Padding(0, 0, 1, 0);
            this.pageArea.Size = new Size(762, 515);
            this.pageArea.TabIndex = 1;
            this.pageArea.Text = "Area";
            this.pageArea.TitleContextMenu = null;
            this.pageArea.Visible = false;
            // 
            // pageAreaContent
            // 
            this.pageAreaContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pageAreaContent.Location = new Point(3, 3);
            this.pageAreaContent.Name = "pageAreaContent";
            this.pageAreaContent.Size = new Size(756, 509);
            this.pageAreaContent.TabIndex = 0;
            // 
            // pageLabels
            // 
            this.pageLabels.Controls.Add(this.pageLabelsContent);
            this.pageLabels.Dock = DockStyle.Fill;
            this.pageLabels.InvisibleVisible = true;
            this.pageLabels.Location = new Point(0, 22);
            this.pageLabels.Name = "pageLabels";
            this.pageLabels.Padding = new Padding(0, 0, 1, 0);
            this.pageLabels.Size = new Size(762, 515);
            this.pageLabels.TabIndex = 1;
            this.pageLabels.Text = "Labels";
            this.pageLabels.TitleContextMenu = null;
            this.pageLabels.Visible = false;
            // 
            // pageLabelsContent
            // 
            this.pageLabelsContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pageLabelsContent.Location = new Point(3, 3);
            this.pageLabelsContent.Name = "pageLabelsContent";
            this.pageLabelsContent.Size = new Size(756, 509);
            this.pageLabelsContent.TabIndex = 0;
            // 
            // pageStyles
            // 
            this.pageStyles.Controls.Add(this.pageStylesContent);
            this.pageStyles.Dock = DockStyle.Fill;
            this.pageStyles.InvisibleVisible = true;
            this.pageStyles.Location = new Point(0, 22);
            this.pageStyles.Name = "pageStyles";
            this.pageStyles.Padding = new Padding(0, 0, 1, 0);
            this.pageStyles.Size = new Size(762, 515);
            this.pageStyles.TabIndex = 1;
            this.pageStyles.Text = "Styles";
            this.pageStyles.TitleContextMenu = null;
            this.pageStyles.Visible = false;
            // 
            // pageStylesContent
            // 
            this.pageStylesContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pageStylesContent.Location = new Point(3, 3);
            this.pageStylesContent.Name = "pageStylesContent";
            this.pageStylesContent.Size = new Size(756, 509);
            this.pageStylesContent.TabIndex = 0;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = Color.White;
            this.stiGroupLine1.Controls.Add(this.buttonRunChartWizard);
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = StiLineStyle.Solid;
            this.stiGroupLine1.Location = new Point(0, 565);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(1134, 46);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // buttonRunChartWizard
            // 
            this.buttonRunChartWizard.Anchor = AnchorStyles.Left;
            this.buttonRunChartWizard.AutoSize = true;
            this.buttonRunChartWizard.DialogResult = DialogResult.Cancel;
            this.buttonRunChartWizard.Location = new Point(12, 12);
            this.buttonRunChartWizard.Name = "buttonRunChartWizard";
            this.buttonRunChartWizard.Size = new Size(101, 24);
            this.buttonRunChartWizard.TabIndex = 0;
            this.buttonRunChartWizard.Text = "Run Chart Wizard";
            this.buttonRunChartWizard.UseVisualStyleBackColor = true;
            this.buttonRunChartWizard.Click += new EventHandler(this.ButtonRunChartWizard_Click);
            // 
            // chartSampleImage
            // 
            this.chartSampleImage.Location = new Point(50, 50);
            this.chartSampleImage.Name = "chartSampleImage";
            this.chartSampleImage.Size = new Size(400, 400);
            this.chartSampleImage.TabIndex = 0;
            this.chartSampleImage.TabStop = false;
            this.chartSampleImage.Paint += new PaintEventHandler(this.ChartSampleImage_Paint);
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.Cursor = Cursors.HSplit;
            this.PropertyGrid.HelpBackColor = Color.White;
            this.PropertyGrid.LineColor = SystemColors.Control;
            this.PropertyGrid.Location = new Point(787, 12);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.ScrollOffset = 0;
            this.PropertyGrid.ShowEventsTab = true;
            this.PropertyGrid.Size = new Size(335, 537);
            this.PropertyGrid.TabIndex = 1;
            this.PropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
            // 
            // StiCloudChartForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(1134, 611);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.chartSampleImage);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiCloudChartForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "StiCloudChartForm";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new FormClosedEventHandler(this.This_FormClosed);
            this.tabControl.ResumeLayout(false);
            this.pageChart.ResumeLayout(false);
            this.pageSeries.ResumeLayout(false);
            this.pageArea.ResumeLayout(false);
            this.pageLabels.ResumeLayout(false);
            this.pageStyles.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.stiGroupLine1.PerformLayout();
            ((ISupportInitialize)(this.chartSampleImage)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
