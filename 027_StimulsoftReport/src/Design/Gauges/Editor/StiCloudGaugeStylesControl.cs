/*
 * Lets the user pick a style for the gauge being edited from a scrollable two-column grid of
 * thumbnails. The constructor gathers the candidate styles, and BuildStyles renders each onto a
 * scaled-down clone of the gauge and records its cell. Paint and the mouse handlers walk the same
 * cell list, offset by the scroll value. Hovering previews a style on the shared gauge, leaving a
 * cell starts a short timer that restores the saved style, and clicking commits the style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Gauge.Design;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Controls;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Design.Gauges.Editor
{
    [ToolboxItem(false)]
    public class StiCloudGaugeStylesControl : UserControl
    {
        #region class StiStyleInfo
        /// <summary>
        /// One thumbnail cell: X and Y are its unscrolled position, Width and Height its scaled
        /// cell size, Bitmap the rendered preview and Style the entry from the style list, which
        /// hovers and clicks clone rather than apply directly.
        /// </summary>
        public class StiStyleInfo
        {
            public Bitmap Bitmap;

            public StiGaugeStyleXF Style;

            public int X;

            public int Y;

            public int Width = StiScale.I(86);

            public int Height = StiScale.I(102);

            public string Text;

            #region Methods
            public StiStyleInfo(Bitmap bitmap, StiGaugeStyleXF style, int x, int y)
            {
                this.Bitmap = bitmap;
                this.Style = style;
                this.X = x;
                this.Y = y;
                this.Text = style.ToString();
            }
            #endregion
        }
        #endregion

        #region Fields
        private StiGauge gauge;
        private StiGaugePanel gaugePanel;
        private Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid propertyGrid;
        /// <summary>
        /// Cells in the same order as gaugeStyle2013, so a cell's index here is also the selected
        /// and hovered index used below.
        /// </summary>
        private List<StiStyleInfo> listStylesImages;
        /// <summary>
        /// Index of the committed style's cell, drawn with a border; set by BuildStyles to the
        /// first matching style and by left clicks.
        /// </summary>
        private int stylesImagesSelectedIndex;
        private int stylesImagesMouseOverIndex;
        private List<StiGaugeStyleXF> gaugeStyle2013;
        /// <summary>
        /// Style to put back when a hover preview ends; null means no preview is pending, so the
        /// tick handler does nothing.
        /// </summary>
        private IStiGaugeStyle lastChartStyle;
        private System.Windows.Forms.Timer styleTimer;
        #endregion

        #region Methods
        /// <summary>
        /// Handle paint event.
        /// </summary>
        private void panelStyles_Paint(object sender, PaintEventArgs e)
        {
            if (this.listStylesImages == null || this.listStylesImages.Count == 0) return;

            var g = e.Graphics;

            int pos = 0;

            using (Font font = new Font("Arial", 8))
            using (StringFormat stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StringAlignment.Center;

                foreach (var style in this.listStylesImages)
                {
                    // Cell positions are unscrolled, so the scroll value is subtracted; the mouse
                    // handlers build the same rectangle for hit testing and must stay in step with
                    // this.
                    Rectangle r = new Rectangle(style.X, style.Y - panelStyles.VScrollBar.Value, style.Width, style.Height);

                    // The selected cell wins over the hovered one: it gets the fill plus a border,
                    // while a hovered cell gets only the fill.
                    if (pos == this.stylesImagesSelectedIndex)
                    {
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(212, 224, 241)))
                        {
                            g.FillRectangle(brush, r);
                        }
                        using (Pen pen = new Pen(Color.FromArgb(43, 87, 154)))
                        {
                            g.DrawRectangle(pen, r);
                        }
                    }
                    else if (pos == this.stylesImagesMouseOverIndex)
                    {
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(212, 224, 241)))
                        {
                            g.FillRectangle(brush, r);
                        }
                    }

                    // The 80-unit image sits 3 units inside the cell and the 14-unit caption 3
                    // units under it; in the 102-unit cell this leaves 2 units at the bottom.
                    Rectangle rect = new Rectangle(r.X + StiScale.I3, r.Y + StiScale.I3, StiScale.I(80), StiScale.I(80));
                    g.DrawImage(style.Bitmap, rect);

                    RectangleF rectValue = new RectangleF(style.X + StiScale.I3, rect.Bottom + StiScale.I3, StiScale.I(80), StiScale.I14);
                    g.DrawString(style.Text, font, Brushes.Black, rectValue, stringFormat);

                    pos++;
                }
            }
        }

        /// <summary>
        /// Runs one interval after the pointer leaves a cell and puts back the style saved before
        /// the preview, with its custom style name, then redraws the gauge; the timer is stopped
        /// first so it fires once.
        /// </summary>
        private void styleTimerTick(object sender, EventArgs e)
        {
            styleTimer.Stop();

            if (this.lastChartStyle != null)
            {
                var newtStyle = (StiGaugeStyleXF)this.lastChartStyle;
                this.lastChartStyle = null;

                this.gauge.Style = newtStyle;

                var customStyle = newtStyle as StiCustomGaugeStyle;
                if (customStyle != null)
                    gauge.CustomStyleName = customStyle.CustomCore.ReportStyleName;
                else
                    gauge.CustomStyleName = null;

                this.gauge.ApplyStyle(gauge.Style);

                gaugePanel.Gauge = this.gauge;
                gaugePanel.Invalidate();
            }
        }

        /// <summary>
        /// Restarting resets the delay, so a restore happens only after the pointer has stayed off
        /// the cells for a full interval.
        /// </summary>
        private void buttonStyleMouseLeave()
        {
            this.styleTimer.Stop();
            this.styleTimer.Start();
        }

        /// <summary>
        /// Previews a cell's style on the edited gauge; stopping the timer cancels a restore still
        /// pending from the previous cell.
        /// </summary>
        private void buttonStyleMouseEnter(StiStyleInfo info)
        {
            this.styleTimer.Stop();

            // Only the first hover of a sequence saves the gauge style, so moving across several
            // cells still restores the style that was there before any preview.
            if (this.lastChartStyle == null)
                this.lastChartStyle = this.gauge.Style;

            // The entry is cloned so that applying it to the gauge leaves the entry kept for later
            // hovers and clicks unchanged.
            var newStyle = (StiGaugeStyleXF)info.Style.Clone();
            this.gauge.Style = newStyle;

            var customStyle = newStyle as StiCustomGaugeStyle;
            if (customStyle != null)
                gauge.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
            else
                gauge.CustomStyleName = null;

            this.gauge.ApplyStyle(gauge.Style);

            gaugePanel.Gauge = this.gauge;
            gaugePanel.Invalidate();
        }

        private void Localize()
        {
            buttonAddGaugeStyle.Text = StiLocalization.Get("FormStyleDesigner", "title");
        }

        private void DoScaling()
        {
            this.buttonAddGaugeStyle.Image = StiImageResizer.GetImage(this.buttonAddGaugeStyle.Image, true);
        }

        /// <summary>
        /// Rebuilds the candidate list from scratch, so repeated calls do not duplicate entries:
        /// the report's gauge styles, each wrapped as a custom style, come first, then the built-in
        /// gauge styles.
        /// </summary>
        private void FillDefaultStyles()
        {
            this.gaugeStyle2013.Clear();

            foreach (StiBaseStyle style in this.gauge.Report.Styles)
            {
                if (style is StiGaugeStyle)
                {
                    var customGaugeStyle = new StiCustomGaugeStyle((StiGaugeStyle)style);
                    this.gaugeStyle2013.Add(customGaugeStyle);
                }
            }
            this.gaugeStyle2013.AddRange(StiOptions.Services.GaugeStyles);
        }
        #endregion

        /// <summary>
        /// Renders a thumbnail for every entry of gaugeStyle2013, but builds only when the list is
        /// empty, so callers needing a rebuild first dispose the bitmaps and clear the list, as the
        /// style designer button does.
        /// </summary>
        internal void BuildStyles()
        {
            this.stylesImagesMouseOverIndex = 0;

            if (this.listStylesImages == null) this.listStylesImages = new List<StiStyleInfo>();
            if (this.listStylesImages.Count > 0)
                return;

            foreach (var style in this.listStylesImages)
            {
                style.Bitmap.Dispose();
            }
            this.listStylesImages.Clear();

            // Thumbnails are drawn from a clone so that the styles and sizes set here never touch
            // the gauge being edited.
            var chart = (StiGauge)this.gauge.Clone();

            #region Fill Chart properties
            // A smaller radial radius, shorter linear scales and 7-point tick labels keep the
            // gauge readable in the 80 by 80 area.
            if (chart.Scales.Count > 0)
            {
                foreach (StiScaleBase scale in chart.Scales)
                {
                    if (scale is StiRadialScale)
                        ((StiRadialScale)scale).Radius = 0.5f;

                    else if (scale is StiLinearScale)
                        ((StiLinearScale)scale).RelativeHeight = 0.8f;

                    foreach (object item in scale.Items)
                    {
                        if (item is StiTickLabelBase)
                            ((StiTickLabelBase)item).Font = new Font("Arial", 7);
                    }
                }
            }

            chart.ClientRectangle = new RectangleD(0, 0, 80, 80);
            #endregion

            int xPos = 0;
            int yPos = StiScale.I2;

            int imageWidth = StiScale.I(80);
            int imageHeight = StiScale.I(80);

            bool styleSelected = false;

            int pos = 0;

            int count = 0;
            foreach (StiGaugeStyleXF style in this.gaugeStyle2013)
            {
                // Each style is cloned before ApplyStyle; the unmodified entry is what the cell
                // keeps and what CompareGaugeStyle checks against.
                StiGaugeStyleXF gaugeStyle = (StiGaugeStyleXF)style.Clone();
                chart.Style = gaugeStyle;

                var customStyle = gaugeStyle as StiCustomGaugeStyle;
                if (customStyle != null)
                    chart.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
                else
                    chart.CustomStyleName = null;

                chart.ApplyStyle(gaugeStyle);

                var rect = new RectangleF(0, 0, imageWidth, imageHeight);
                var bmp = new Bitmap(imageWidth, imageHeight);

                using (var g = Graphics.FromImage(bmp))
                {
                    var painter = new StiGaugeGdiPainter();
                    // The drawing area is 10 units smaller than the bitmap on each axis, leaving a
                    // free strip at the right and bottom.
                    painter.DrawGauge(g, chart, new RectangleF(0, 0, rect.Width - StiScale.I10, rect.Height - StiScale.I10), 0.5f);
                }

                this.listStylesImages.Add(new StiStyleInfo(bmp, style, xPos, yPos));

                if (!styleSelected)
                {
                    // The first list entry equal to the gauge's current style becomes the selected
                    // cell; later equal entries are ignored.
                    var currentStyle = this.gauge.Style as StiGaugeStyleXF;
                    if (currentStyle != null && currentStyle.CompareGaugeStyle(style))
                    {
                        this.stylesImagesSelectedIndex = pos;
                        styleSelected = true;
                    }
                }

                // Two columns: an even count moves to the right column, an odd one wraps to a new
                // row. Before scaling, entries 0, 1 and 2 land at (0,2), (91,2) and (0,109).
                if ((count % 2) == 0)
                {
                    xPos += StiScale.I(91);
                }
                else
                {
                    xPos = 0;
                    yPos += StiScale.I(107);
                }

                count++;
                pos++;
            }

            // With an odd count yPos still points at the last half-filled row, so that row is
            // added here.
            if ((count % 2) == 1)
                yPos += StiScale.I(107);
            // With three entries yPos ends at 216 before scaling, below the last row, which starts
            // at 109 and is 102 high.
            panelStyles.ScrollHeight = yPos;
        }

        internal void CheckPropertyGridValue()
        {
            this.propertyGrid.SelectedObject = null;
        }

        /// <summary>
        /// Left clicks commit a style: the hit cell becomes selected, a pending restore is
        /// cancelled by stopping the timer and clearing the saved style, and a clone is applied
        /// with its custom style name. Clicking the already selected cell changes nothing.
        /// </summary>
        private void panelStyles_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            int index = 0;
            foreach (var style in this.listStylesImages)
            {
                Rectangle r = new Rectangle(style.X, style.Y - panelStyles.VScrollBar.Value, style.Width, style.Height);
                if (r.Contains(e.X, e.Y))
                {
                    if (this.stylesImagesSelectedIndex != index)
                    {
                        styleTimer.Stop();

                        this.lastChartStyle = null;
                        this.stylesImagesSelectedIndex = index;
                        panelStyles.Invalidate();
                        var newStyle = (StiGaugeStyleXF)style.Style.Clone();
                        this.gauge.Style = newStyle;

                        var customStyle = this.gauge.Style as StiCustomGaugeStyle;
                        if (customStyle != null)
                            this.gauge.CustomStyleName = customStyle.CustomCore.ReportGaugeStyle.Name;
                        else
                            this.gauge.CustomStyleName = null;

                        this.gauge.ApplyStyle(this.gauge.Style);

                        this.gaugePanel.Gauge = this.gauge;
                        this.gaugePanel.Invalidate();
                    }
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Tracks the cell under the pointer; entering a new cell starts a preview, and moving onto
        /// space between or below cells is handled like leaving the panel.
        /// </summary>
        private void panelStyles_MouseMove(object sender, MouseEventArgs e)
        {
            int index = 0;
            foreach (var style in listStylesImages)
            {
                Rectangle r = new Rectangle(style.X, style.Y - panelStyles.VScrollBar.Value, style.Width, style.Height);
                if (r.Contains(e.X, e.Y))
                {
                    if (this.stylesImagesMouseOverIndex != index)
                    {
                        this.stylesImagesMouseOverIndex = index;
                        this.buttonStyleMouseEnter(style);
                        panelStyles.Invalidate();
                    }
                    return;
                }
                index++;
            }
            if (this.stylesImagesMouseOverIndex != -1)
            {
                this.buttonStyleMouseLeave();
                this.stylesImagesMouseOverIndex = -1;
                panelStyles.Invalidate();
            }
        }

        /// <summary>
        /// Leaving the panel while a cell is hovered schedules the restore and clears the hover
        /// highlight.
        /// </summary>
        private void panelStyles_MouseLeave(object sender, System.EventArgs e)
        {
            if (this.stylesImagesMouseOverIndex != -1)
            {
                this.buttonStyleMouseLeave();
                this.stylesImagesMouseOverIndex = -1;
                panelStyles.Invalidate();
            }
        }

        /// <summary>
        /// Saves an undo state before the style designer opens; the grid is rebuilt only when the
        /// dialog returns OK.
        /// </summary>
        private void buttonAddGaugeStyle_Click(object sender, EventArgs e)
        {
            var designer = (StiDesignerControl)this.gauge.Report.Designer.DesignerControl;
            designer?.UndoRedoSave(Loc.GetMain("Styles"));

            // The style designer is shown as a dialog, as the map's styles control does, so the
            // style list is refilled after it closes and new report styles are included.
            using (var form = new StiStyleDesigner(this.gauge.Report))
            {
                designer?.AddOwnedForm(form);
                if (form.ShowDialog() != DialogResult.OK)
                    return;
            }

            // The old cells are disposed and cleared after refilling, since BuildStyles does
            // nothing while the list still has entries.
            this.FillDefaultStyles();
            foreach (var info in this.listStylesImages)
            {
                info.Bitmap.Dispose();
            }
            this.listStylesImages.Clear();
            this.BuildStyles();
            this.panelStyles.Invalidate();
        }

        #region Designer
        private IContainer components;

        public Stimulsoft.Controls.StiToolBar toolBar;

        private Stimulsoft.Controls.StiToolButton buttonAddGaugeStyle;

        private Panel pageStylesLeftPanel;

        private Stimulsoft.Report.Design.Controls.StiMouseScrollableControl panelStyles;

        /// <summary>
        /// In design mode everything needing the gauge is skipped, leaving the gauge, panel and
        /// property grid null. The candidate list must exist before FillDefaultStyles and be filled
        /// before BuildStyles.
        /// </summary>
        public StiCloudGaugeStylesControl(StiCloudGaugeForm gaugeDesigner)
        {
            this.InitializeComponent();

            if (!DesignMode)
            {
                this.gauge = gaugeDesigner.Gauge;
                this.gaugePanel = gaugeDesigner.GaugePanel;

                this.Localize();

                this.gaugeStyle2013 = new List<StiGaugeStyleXF>();

                this.FillDefaultStyles();

                styleTimer = new System.Windows.Forms.Timer
                {
                    Interval = 70
                };
                styleTimer.Tick += new EventHandler(this.styleTimerTick);

                this.BuildStyles();

                this.propertyGrid = gaugeDesigner.PropertyGrid;
                this.propertyGrid.SetStandardPropertyTabs();
                this.propertyGrid.HelpVisible = false;
            }

            DoScaling();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StiCloudGaugeStylesControl));
            this.toolBar = new Stimulsoft.Controls.StiToolBar();
            this.buttonAddGaugeStyle = new Stimulsoft.Controls.StiToolButton();
            this.pageStylesLeftPanel = new Panel();
            this.panelStyles = new Stimulsoft.Report.Design.Controls.StiMouseScrollableControl();
            this.toolBar.SuspendLayout();
            this.pageStylesLeftPanel.SuspendLayout();
            base.SuspendLayout();
            this.toolBar.Controls.Add(this.buttonAddGaugeStyle);
            this.toolBar.ControlStyle = Stimulsoft.Controls.StiControlStyle.Flat;
            this.toolBar.Dock = DockStyle.Top;
            this.toolBar.LineStyle = Stimulsoft.Controls.StiToolBar.StiToolBarLineStyle.Solid;
            this.toolBar.Location = new Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Padding = new Padding(12, 3, 3, 3);
            this.toolBar.Size = new Size(500, 0x1c);
            this.toolBar.TabIndex = 6;
            this.toolBar.Text = "stiToolBar1";
            this.buttonAddGaugeStyle.AutoSize = true;
            this.buttonAddGaugeStyle.Dock = DockStyle.Left;
            this.buttonAddGaugeStyle.Draw3DButton = false;
            this.buttonAddGaugeStyle.DropDownMenu = null;
            this.buttonAddGaugeStyle.HotDragDrop = false;
            this.buttonAddGaugeStyle.Image = (Image)resources.GetObject("buttonAddGaugeStyle.Image");
            this.buttonAddGaugeStyle.Location = new Point(12, 3);
            this.buttonAddGaugeStyle.Name = "buttonAddGaugeStyle";
            this.buttonAddGaugeStyle.Size = new Size(0x67, 0x16);
            this.buttonAddGaugeStyle.TabIndex = 1;
            this.buttonAddGaugeStyle.Text = "Style Designer";
            this.buttonAddGaugeStyle.UseVisualStyleBackColor = false;
            this.buttonAddGaugeStyle.Click += new System.EventHandler(this.buttonAddGaugeStyle_Click);
            this.pageStylesLeftPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.pageStylesLeftPanel.BackColor = Color.White;
            this.pageStylesLeftPanel.Controls.Add(this.panelStyles);
            this.pageStylesLeftPanel.Location = new Point(0, 0x1e);
            this.pageStylesLeftPanel.Name = "pageStylesLeftPanel";
            this.pageStylesLeftPanel.Size = new Size(0xcd, 470);
            this.pageStylesLeftPanel.TabIndex = 7;
            this.pageStylesLeftPanel.Paint += new PaintEventHandler(this.pageStylesLeftPanel_Paint);
            this.panelStyles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelStyles.AutoScroll = true;
            this.panelStyles.BackColor = Color.White;
            this.panelStyles.Font = new Font("Arial", 8f);
            this.panelStyles.ForeColor = Color.Black;
            this.panelStyles.Location = new Point(0, 0);
            this.panelStyles.Name = "panelStyles";
            this.panelStyles.ScrollHeight = 0;
            this.panelStyles.ScrollWidth = 0;
            this.panelStyles.Size = new Size(200, 470);
            this.panelStyles.TabIndex = 0;
            this.panelStyles.Paint += new PaintEventHandler(this.panelStyles_Paint);
            this.panelStyles.MouseDown += new MouseEventHandler(this.panelStyles_MouseDown);
            this.panelStyles.MouseLeave += new System.EventHandler(this.panelStyles_MouseLeave);
            this.panelStyles.MouseMove += new MouseEventHandler(this.panelStyles_MouseMove);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.pageStylesLeftPanel);
            base.Controls.Add(this.toolBar);
            base.Name = "StiCloudGaugeStylesControl";
            base.Size = new Size(500, 500);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.pageStylesLeftPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Draws a dotted grey line, one unit on and two off, down the right edge of the left panel
        /// as a separator.
        /// </summary>
        private void pageStylesLeftPanel_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = (Panel)sender;
            using (Pen pen = new Pen(Color.FromArgb(170, 170, 170)))
            {
                pen.DashPattern = new float[] { 1f, 2f };
                Point p1 = new Point(panel.Width - 1, 0);
                Point p2 = new Point(panel.Width - 1, panel.Height);
                e.Graphics.DrawLine(pen, p1, p2);
            }
        }
        #endregion
    }
}
